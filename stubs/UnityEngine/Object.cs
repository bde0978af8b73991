// A stand-in for the Unity engine, which these machines lack: objects, components and transforms.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject can be copied in this stub, as anything else fails the cast, and the
        /// copy keeps the original's name, unlike Unity, which clones any Object and appends
        /// (Clone) to the name.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy((GameObject)original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.ContainsKey(o)) f.SetValue(c, map[o]);
                        if (v is Object[] a)
                        {
                            var b = (Object[])a.Clone();
                            for (int i = 0; i < b.Length; i++) if (b[i] != null && map.ContainsKey(b[i])) b[i] = map[b[i]];
                            f.SetValue(c, b);
                        }
                    }
                }
            }
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = (GameObject)src.MemberwiseClone();
            go.kept = go.asset = false;
            go.components = new List<Component>();
            map[src] = go;
            foreach (Component c in src.components)
            {
                var cc = (Component)c.MemberwiseClone();
                cc.gameObject = go;
                if (cc is MonoBehaviour mb) mb.started = false;
                go.components.Add(cc);
                map[c] = cc;
            }
            Transform t = go.transform;
            t.parent = parent;
            t.children = new List<Transform>();
            Engine.all.Add(go);
            if (parent == null) Engine.roots.Add(go);
            else parent.children.Add(t);
            foreach (Transform child in src.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // A non-root object keeps its whole root here, unlike Unity, which only warns and
            // keeps nothing when the object is not a root.
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();
        internal bool kept, asset;

        public GameObject(string name = "New Game Object", params System.Type[] types)
        {
            this.name = name;
            Transform t = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            foreach (System.Type type in types.Where(x => !typeof(Transform).IsAssignableFrom(x))) AddComponent(type);
            Engine.all.Add(this);
            Engine.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        internal bool inPlay { get { return activeSelf && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.inPlay); } }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(System.Type type)
        {
            var c = (Component)System.Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.InPlay().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? q : parent.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent != null) p = parent.InverseTransformPoint(p);
            Vector3 q = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parent == null) Engine.roots.Remove(gameObject);
            else parent.children.Remove(this);
            parent = p;
            // A null parent throws here, unlike Unity, where SetParent(null) makes the object a
            // root.
            p.children.Add(this);
            position = pos;
            rotation = rot;
        }
    }

    public class RectTransform : Transform
    {
    }
}

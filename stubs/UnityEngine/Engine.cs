// A stand-in for the Unity engine, which these machines lack: the frame loop, scenes, assets, time, input and services.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Unity's player loop; the host program calls Load and Frame.</summary>
    public static class Engine
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> destroyed = new List<Object>();
        public static System.Action<string> loaded;

        public static void Reset()
        {
            all.Clear();
            roots.Clear();
            destroyed.Clear();
            loaded = null;
            SceneManager.scenes.Clear();
            SceneManager.pending = null;
            Resources.assets.Clear();
            Application.quitting = false;
            Input.Reset();
            AudioListener.volume = 1;
            Time.time = 0;
        }

        /// <summary>The active objects in play, parents before children, in the order they came into play.</summary>
        public static IEnumerable<GameObject> InPlay()
        {
            return roots.ToList().SelectMany(g => Tree(g, true));
        }

        static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            if (activeOnly && !g.activeSelf) return new GameObject[0];
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject, activeOnly)));
        }

        static List<MonoBehaviour> Behaviours()
        {
            return InPlay().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && b.gameObject.inPlay)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.gameObject.inPlay) Send(b, "Update");
            }
            foreach (Object o in destroyed.ToList())
            {
                if (o is GameObject g) Remove(g);
                else if (o is Component c) c.gameObject.components.Remove(c);
            }
            destroyed.Clear();
            if (SceneManager.pending != null) Load(SceneManager.pending);
            Input.EndFrame();
            Time.time += Time.deltaTime;
        }

        /// <summary>Unloads every object not kept, builds the named scene and tells the kept behaviours.</summary>
        public static void Load(string scene)
        {
            SceneManager.pending = null;
            foreach (GameObject g in roots.Where(g => !g.kept).ToList()) Remove(g);
            List<MonoBehaviour> kept = Behaviours();
            SceneManager.scenes[scene]();
            loaded?.Invoke(scene);
            foreach (MonoBehaviour b in kept) Send(b, "OnLevelWasLoaded");
        }

        static void Remove(GameObject g)
        {
            if (g.transform.parent == null) roots.Remove(g);
            else g.transform.parent.children.Remove(g.transform);
            foreach (GameObject x in Tree(g, false).ToList()) all.Remove(x);
        }

        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Makes an object an asset under a path: a GameObject leaves play and is only copied from.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject g)
            {
                g.asset = true;
                Engine.roots.Remove(g);
            }
        }

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out Object o) ? o : null;
        }

        /// <summary>
        /// Engine.all holds only GameObjects, so this stub finds GameObjects alone and gives an
        /// empty array for a component type, unlike Unity, which also returns loaded components and
        /// assets.
        /// </summary>
        public static Object[] FindObjectsOfTypeAll(System.Type type)
        {
            Object[] found = Engine.all.Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])System.Array.CreateInstance(type, found.Length);
            found.CopyTo(result, 0);
            return result;
        }
    }

    public static class Application
    {
        public static bool quitting;

        public static void Quit() { quitting = true; }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Fixed at a sixtieth of a second in this stub, unlike Unity, where deltaTime follows the
        /// real length of each frame.
        /// </summary>
        public static float deltaTime = 1f / 60;
    }

    public enum KeyCode { Escape }

    /// <summary>The host sets the fields between frames.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool button;
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool m_last;

        /// <summary>
        /// Only button 0 is tracked here; any other button always reads false, unlike Unity, which
        /// also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int b) { return b == 0 && button; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && button && !m_last; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxis(string axis) { return axes.TryGetValue(axis, out float v) ? v : 0; }

        internal static void EndFrame()
        {
            m_last = button;
            keysDown.Clear();
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            button = m_last = false;
            keysDown.Clear();
            axes.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogError(object message) { System.Console.Error.WriteLine(message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build settings: each scene's name and what lays it out.</summary>
        public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static string pending;

        public static void LoadScene(string sceneName)
        {
            if (sceneName != null && scenes.ContainsKey(sceneName)) pending = sceneName;
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
        }
    }
}

// A stand-in for the Unity engine, which these machines lack: the camera and plain 2D and 3D physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public Color backgroundColor;
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }

        /// <summary>
        /// Maps as an orthographic camera looking along z that ignores its own rotation, unlike
        /// Unity, which projects through the camera's full transform and projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }
    }

    /// <summary>A circle of a radius around its object's position.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> Circle(Vector3 p, float radius)
        {
            return Engine.InPlay().Select(g => g.GetComponent<Collider2D>())
                .Where(c => c != null && new Vector3(c.transform.position.x - p.x, c.transform.position.y - p.y).magnitude <= c.radius + radius);
        }

        public static Collider2D OverlapPoint(Vector3 point) { return Circle(point, 0).FirstOrDefault(); }
        public static Collider2D[] OverlapPointAll(Vector3 point) { return Circle(point, 0).ToArray(); }
        public static Collider2D OverlapCircle(Vector3 point, float radius) { return Circle(point, radius).FirstOrDefault(); }
        public static Collider2D[] OverlapCircleAll(Vector3 point, float radius) { return Circle(point, radius).ToArray(); }

        /// <summary>Keeps nothing: no 2D contacts are simulated.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2) { }
    }

    /// <summary>A box of a size around its object's position.</summary>
    public class Collider : Component
    {
        /// <summary>
        /// Boxes here ignore the object's rotation and scale, unlike Unity's BoxCollider, which
        /// turns and scales with its transform.
        /// </summary>
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        static bool Within(Vector3 d, Vector3 extent)
        {
            return Mathf.Abs(d.x) < extent.x / 2 && Mathf.Abs(d.y) < extent.y / 2 && Mathf.Abs(d.z) < extent.z / 2;
        }

        internal bool Holds(Vector3 p) { return Within(p - transform.position, size); }

        /// <summary>Whether this box, placed at at, overlaps o.</summary>
        internal bool Meets(Collider o, Vector3 at) { return Within(at - o.transform.position, size + o.size); }

        internal static IEnumerable<Collider> All()
        {
            return Engine.InPlay().SelectMany(g => g.components.OfType<Collider>());
        }
    }

    public class CharacterController : Collider
    {
        List<Collider> m_triggers = new List<Collider>();

        /// <summary>Moves axis by axis; a step that would enter a solid collider is not taken.</summary>
        public void Move(Vector3 motion)
        {
            List<Collider> solids = All().Where(c => c != this && !c.isTrigger).ToList();
            for (int axis = 0; axis < 3; axis++)
            {
                Vector3 step = new Vector3(axis == 0 ? motion.x : 0, axis == 1 ? motion.y : 0, axis == 2 ? motion.z : 0);
                Vector3 to = transform.position + step;
                if (!solids.Any(c => Meets(c, to))) transform.position = to;
            }
            List<Collider> triggers = All().Where(c => c != this && c.isTrigger && Meets(c, transform.position)).ToList();
            foreach (Collider t in triggers.Except(m_triggers).ToList())
            {
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>()) Engine.Send(b, "OnTriggerEnter", this);
            }
            m_triggers = triggers;
        }
    }

    public static class Physics
    {
        /// <summary>True when the ray meets a solid collider within maxDistance; colliders holding the origin are left out.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            // Trigger colliders are never hit in this stub, unlike Unity, whose raycasts hit
            // triggers by default.
            foreach (Collider c in Collider.All().Where(c => !c.isTrigger && !c.Holds(origin)))
            {
                float near = 0, far = maxDistance;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
                Vector3 cp = c.transform.position;
                float[] lo = { cp.x - c.size.x / 2, cp.y - c.size.y / 2, cp.z - c.size.z / 2 };
                float[] hi = { cp.x + c.size.x / 2, cp.y + c.size.y / 2, cp.z + c.size.z / 2 };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (dir[i] == 0)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) far = -1;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near <= far) return true;
            }
            return false;
        }
    }
}

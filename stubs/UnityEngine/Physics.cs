// Stand-in for the Unity engine (not the engine): box colliders with trigger messages, raycasts, a
// plain top-down camera and the mouse.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box of the given size around the transform's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            // The box ignores the transform's rotation and scale and has no center offset, unlike
            // Unity's BoxCollider.
            Vector3 d = transform.position - other.transform.position;
            Vector3 reach = (size + other.size) * 0.5f;
            return System.Math.Abs(d.x) < reach.x && System.Math.Abs(d.y) < reach.y && System.Math.Abs(d.z) < reach.z;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders()
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider>().ToList();
        }

        /// <summary>Each overlapping pair with a trigger in it gets OnTriggerEnter, then
        /// OnTriggerStay each step, then OnTriggerExit when they part.</summary>
        internal static void Step()
        {
            List<BoxCollider> colliders = Colliders();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // No Rigidbody is needed for a trigger pair here, though Unity sends trigger
                    // messages only when one of the two has a Rigidbody.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((BoxCollider, BoxCollider) pair in now)
            {
                Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach ((BoxCollider, BoxCollider) pair in touching.Except(now).ToList())
            {
                Send(pair, "OnTriggerExit");
            }
            touching = now;
        }

        static void Send((BoxCollider a, BoxCollider b) pair, string message)
        {
            SendTo(pair.a, pair.b, message);
            SendTo(pair.b, pair.a, message);
        }

        static void SendTo(Collider to, Collider other, string message)
        {
            foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (to.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
                {
                    Host.Send(script, message, other);
                }
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Colliders())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }
                float? t = Intersect(ray, box);
                if (t != null && t.Value <= nearest)
                {
                    nearest = t.Value;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * nearest, collider = box };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>The distance along the ray to where it enters the box, if it meets it.</summary>
        static float? Intersect(Ray ray, BoxCollider box)
        {
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            Vector3 c = box.transform.position;
            float[] low = { c.x - box.size.x / 2, c.y - box.size.y / 2, c.z - box.size.z / 2 };
            float[] high = { c.x + box.size.x / 2, c.y + box.size.y / 2, c.z + box.size.z / 2 };
            // Because enter starts at 0, a ray that begins inside a box hits it at distance 0,
            // whereas Unity's Raycast does not detect a collider that contains the origin.
            float enter = 0, exit = float.PositiveInfinity;
            for (int k = 0; k < 3; k++)
            {
                if (direction[k] == 0)
                {
                    if (origin[k] < low[k] || origin[k] > high[k])
                    {
                        return null;
                    }
                    continue;
                }
                float t1 = (low[k] - origin[k]) / direction[k], t2 = (high[k] - origin[k]) / direction[k];
                enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                exit = System.Math.Min(exit, System.Math.Max(t1, t2));
            }
            return enter <= exit ? enter : (float?)null;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// A disabled Camera component still counts here, unlike Unity.
        /// </summary>
        public static Camera main => Host.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null)?.GetComponent<Camera>();

        /// <summary>A plain top-down view: screen point (x, y) looks straight down at world (x, z).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // The camera's own position, rotation and projection are ignored, unlike Unity.
            return new Ray(new Vector3(position.x, 1000, position.y), new Vector3(0, -1, 0));
        }
    }

    public static class Input
    {
        internal static readonly bool[] mouseDown = new bool[3];
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseDown[button];
        }
    }
}

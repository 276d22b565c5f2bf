// Stand-in for the Unity engine's physics (Collider, BoxCollider, Rigidbody, Rigidbody2D, ForceMode(2D),
// Physics, RaycastHit) — headless; not the real engine. Queries test the distance to the active,
// enabled colliders' positions; 3D bodies keep their velocity but are not simulated; a 2D body made
// dynamic falls under gravity.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>
        /// Looks only on this collider's own GameObject; Unity's attachedRigidbody also finds a
        /// Rigidbody on a parent.
        /// </summary>
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic)
                return;
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Impulse: velocity = Add(velocity, force, 1f / m); break;
                case ForceMode.VelocityChange: velocity = Add(velocity, force, 1f); break;
                case ForceMode.Acceleration: velocity = Add(velocity, force, Time.deltaTime); break;
                default: velocity = Add(velocity, force, Time.deltaTime / m); break;
            }
        }

        static Vector3 Add(Vector3 v, Vector3 f, float k)
        {
            return new Vector3(v.x + f.x * k, v.y + f.y * k, v.z + f.z * k);
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;

        bool m_Kinematic;
        [System.NonSerialized] object m_TickedBy; // this while subscribed to Frames.Tick; not copied by Instantiate

        /// <summary>Once made dynamic (set false), the body falls under 2D gravity and moves its object each frame while active.</summary>
        public bool isKinematic
        {
            get { return m_Kinematic; }
            set
            {
                m_Kinematic = value;
                if (!value && !ReferenceEquals(m_TickedBy, this))
                {
                    m_TickedBy = this;
                    Headless.Frames.Tick += OnTick;
                }
            }
        }

        void OnTick()
        {
            if (this == null)
            {
                Headless.Frames.Tick -= OnTick;
                return;
            }
            if (m_Kinematic || !gameObject.activeInHierarchy)
                return;
            float dt = Time.deltaTime;
            velocity = new Vector2(velocity.x, velocity.y - 9.81f * gravityScale * dt);
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
        }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic)
                return;
            float m = mass > 0f ? mass : 1f;
            float k = mode == ForceMode2D.Impulse ? 1f / m : Time.deltaTime / m;
            velocity = new Vector2(velocity.x + force.x * k, velocity.y + force.y * k);
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, AllLayers);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in LiveColliders(layerMask))
            {
                if (Distance(c.transform.position, position) <= radius)
                    found.Add(c);
            }
            return found.ToArray();
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return SphereCast(origin, radius, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>
        /// The nearest collider whose position lies within radius of the segment from origin along
        /// direction for maxDistance.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float len = System.MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            if (len <= 0f)
                return false;
            Vector3 d = new Vector3(direction.x / len, direction.y / len, direction.z / len);
            bool hit = false;
            float best = float.MaxValue;
            foreach (Collider c in LiveColliders(layerMask))
            {
                Vector3 p = c.transform.position;
                Vector3 rel = new Vector3(p.x - origin.x, p.y - origin.y, p.z - origin.z);
                float t = rel.x * d.x + rel.y * d.y + rel.z * d.z;
                // Clamping t to zero lets a collider at or behind the origin within radius hit at
                // distance 0, whereas Unity's SphereCast skips colliders the sphere overlaps at
                // the start.
                if (t < 0f)
                    t = 0f;
                if (t > maxDistance)
                    t = maxDistance;
                Vector3 closest = new Vector3(origin.x + d.x * t, origin.y + d.y * t, origin.z + d.z * t);
                if (Distance(closest, p) > radius || t >= best)
                    continue;
                best = t;
                hit = true;
                // The hit point is the collider's position and the normal is the reversed
                // direction, not a contact on the collider's surface as Unity reports.
                hitInfo = new RaycastHit { collider = c, point = p, distance = t, normal = new Vector3(-d.x, -d.y, -d.z) };
            }
            return hit;
        }

        static IEnumerable<Collider> LiveColliders(int layerMask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy)
                    continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                yield return c;
            }
        }

        static float Distance(Vector3 a, Vector3 b)
        {
            float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
            return System.MathF.Sqrt(x * x + y * y + z * z);
        }
    }
}

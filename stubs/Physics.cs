// Stand-in for Unity's physics (UnityEngine): box colliders, rigid bodies that take forces, ray casts
// and trigger entry. Not PhysX: there is no gravity, no collision response and no rotation of boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An axis-aligned box around the object's position.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal Vector3 min { get { return transform.position + center - size / 2; } }
        internal Vector3 max { get { return transform.position + center + size / 2; } }

        internal bool Contains(Vector3 p)
        {
            return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        }

        internal bool Overlaps(Collider o)
        {
            return min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>A force over one fixed step.</summary>
        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Rigidbody rigidbody { get { return collider.GetComponentInParent<Rigidbody>(); } }
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance);
        }

        /// <summary>The nearest box the ray enters within maxDistance; boxes holding the origin are
        /// passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float nearest = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => !c.Contains(origin)))
            {
                float enter = 0, exit = float.MaxValue;
                float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z }, lo = { c.min.x, c.min.y, c.min.z }, hi = { c.max.x, c.max.y, c.max.z };
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(v[i]) < 1e-9f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) exit = -1;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { point = origin + d * enter, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Sends OnTriggerEnter to both objects when a collider starts to overlap a trigger.</summary>
        internal static void Simulate()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<Tuple<Collider, Collider>>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider other in colliders.Where(c => c != trigger && c.Overlaps(trigger)))
                {
                    var pair = Tuple.Create(trigger, other);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    foreach (Behaviour b in trigger.gameObject.comps.OfType<Behaviour>().Where(b => b.live)) b.Send("OnTriggerEnter", other);
                    foreach (Behaviour b in other.gameObject.comps.OfType<Behaviour>().Where(b => b.live)) b.Send("OnTriggerEnter", trigger);
                }
            touching = now;
        }
    }
}

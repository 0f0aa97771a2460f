// Stand-in for Unity's physics: colliders, rigidbody state, box triggers and raycasts against boxes. No simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
        /// <summary>
        /// Non-box colliders get a zero-size bounds at the transform position in this stub; Unity
        /// gives the world bounds of the real shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // World axis-aligned bounds of the rotated and scaled box.
        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 c = t.TransformPoint(center), h = Vector3.Scale(size * 0.5f, t.lossyScale);
                Quaternion q = t.rotation;
                Vector3 ax = q * Vector3.right * h.x, ay = q * Vector3.up * h.y, az = q * Vector3.forward * h.z;
                Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(c, e * 2);
            }
        }

        // Distance along the ray to the box surface, or -1 when missed or starting inside.
        internal float Hit(Vector3 origin, Vector3 dir)
        {
            Transform t = transform;
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 s = t.lossyScale, o = inv * (origin - t.position), d = inv * dir;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = Math.Abs(size[i] * s[i]) * 0.5f, c = center[i] * s[i];
                if (Math.Abs(d[i]) < 1e-8f) { if (Math.Abs(o[i] - c) > half) return -1; continue; }
                float t1 = (c - half - o[i]) / d[i], t2 = (c + half - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax && tmin >= 0 ? tmin : -1;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    [Serializable]
    public struct LayerMask
    {
        [SerializeField] int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int mask) { LayerMask m = new LayerMask(); m.m_Mask = mask; return m; }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~4;
        static HashSet<KeyValuePair<BoxCollider, BoxCollider>> overlaps = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();

        static List<BoxCollider> Boxes()
        {
            List<BoxCollider> l = new List<BoxCollider>();
            foreach (Object o in Engine.FindAll(typeof(BoxCollider))) if (((BoxCollider)o).enabled) l.Add((BoxCollider)o);
            return l;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            // Only box colliders are tested here; Unity casts against every collider shape.
            foreach (BoxCollider b in Boxes())
            {
                if ((layerMask & (1 << b.gameObject.layer)) == 0) continue;
                float d = b.Hit(origin, dir);
                if (d < 0 || d > best) continue;
                best = d;
                hitInfo.collider = b; hitInfo.distance = d; hitInfo.point = origin + dir * d;
            }
            return hitInfo.collider != null;
        }

        // Once a frame: OnTriggerEnter/OnTriggerExit for box overlaps with a trigger and a Rigidbody on either side.
        internal static void Step()
        {
            List<BoxCollider> boxes = Boxes();
            Rigidbody[] rbs = boxes.ConvertAll(x => x.attachedRigidbody).ToArray();
            Bounds[] bs = boxes.ConvertAll(x => x.bounds).ToArray();
            HashSet<KeyValuePair<BoxCollider, BoxCollider>> now = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (!(boxes[i].isTrigger || boxes[j].isTrigger) || (rbs[i] == null && rbs[j] == null) || rbs[i] == rbs[j]) continue;
                    // Overlap is judged on world axis-aligned bounds, so rotated boxes may count
                    // as touching where Unity's exact shape test finds no contact.
                    if (bs[i].Intersects(bs[j])) now.Add(new KeyValuePair<BoxCollider, BoxCollider>(boxes[i], boxes[j]));
                }
            foreach (KeyValuePair<BoxCollider, BoxCollider> p in overlaps)
                if (!now.Contains(p) && boxes.Contains(p.Key) && boxes.Contains(p.Value)) Notify(p, "OnTriggerExit");
            // Only enter and exit are sent; Unity also sends OnTriggerStay while a pair keeps
            // overlapping.
            foreach (KeyValuePair<BoxCollider, BoxCollider> p in now)
                if (!overlaps.Contains(p)) Notify(p, "OnTriggerEnter");
            overlaps = now;
        }
        static void Notify(KeyValuePair<BoxCollider, BoxCollider> p, string message)
        {
            Tell(p.Key, p.Value, message);
            Tell(p.Value, p.Key, message);
        }
        static void Tell(Collider self, Collider other, string message)
        {
            if (!self || !other) return;
            Engine.Send(self.gameObject, message, other, true);
            Rigidbody r = self.attachedRigidbody;
            if (r != null && r.gameObject != self.gameObject) Engine.Send(r.gameObject, message, other, true);
        }
        internal static void Reset() { overlaps.Clear(); }
    }
}

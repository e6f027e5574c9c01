// Stand-in for the Unity 4 engine (UnityEngine): plain 2D bodies and contacts. Bodies move by
// their velocity; overlapping colliders raise the trigger and collision messages. No solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public bool fixedAngle;
        /// <summary>
        /// Simulate never reads gravityScale or fixedAngle, so bodies here feel no gravity, unlike
        /// Unity, which adds gravity scaled by gravityScale at each fixed step.
        /// </summary>
        public float gravityScale = 1f;

        // Mass 1, applied over one fixed step.
        public void AddForce(Vector2 force) { velocity = (Vector3)velocity + (Vector3)(force * World.FixedTime); }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // The body this collider moves with: on its own object or on a parent.
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool Live { get { return !IsDestroyed && enabled && gameObject.activeInHierarchy; } }

        // Axis-aligned bounds in world space (min x, min y, max x, max y).
        internal virtual float[] Bounds() { return null; }

        internal virtual bool Overlaps(Collider2D other)
        {
            float[] a = Bounds(), b = other.Bounds();
            return a[0] <= b[2] && b[0] <= a[2] && a[1] <= b[3] && b[1] <= a[3];
        }

        /// <summary>
        /// OverlapCircle and OverlapPoint test against each collider's axis-aligned bounds, and the
        /// first match in object order wins, where Unity tests the collider's real shape.
        /// </summary>
        internal virtual bool OverlapsCircle(Vector2 p, float r)
        {
            float[] a = Bounds();
            float dx = p.x - Math.Max(a[0], Math.Min(p.x, a[2])), dy = p.y - Math.Max(a[1], Math.Min(p.y, a[3]));
            return dx * dx + dy * dy <= r * r;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        /// <summary>
        /// These bounds follow only the transform's position and scale, with no rotation and no
        /// offset, unlike Unity, whose box collider turns with its object.
        /// </summary>
        internal override float[] Bounds()
        {
            Vector3 s = transform.lossyScale, c = transform.position;
            float hx = Math.Abs(size.x * s.x) / 2f, hy = Math.Abs(size.y * s.y) / 2f;
            return new[] { c.x - hx, c.y - hy, c.x + hx, c.y + hy };
        }
    }

    public class Collision2D
    {
        internal Collider2D m_collider;

        public GameObject gameObject { get { return m_collider.gameObject; } }
        public Transform transform { get { return m_collider.transform; } }
    }

    public static class Physics2D
    {
        internal static HashSet<KeyValuePair<Collider2D, Collider2D>> s_contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
                if (((1 << c.gameObject.layer) & layerMask) != 0 && c.OverlapsCircle(point, radius)) return c;
            return null;
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask) { return OverlapCircle(point, 0f, layerMask); }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject go in World.s_objects.ToArray())
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                    if (c.Live) all.Add(c);
            return all;
        }

        // One fixed step: bodies move, then contacts begin, stay or end.
        internal static void Simulate(float dt)
        {
            foreach (GameObject go in World.s_objects.ToArray())
            {
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (rb != null && !rb.isKinematic && go.activeInHierarchy) go.transform.position = go.transform.position + (Vector3)(rb.velocity * dt);
            }
            List<Collider2D> all = Colliders();
            HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb || !a.Overlaps(b)) continue;
                    KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
                    now.Add(pair);
                    Send(pair, s_contacts.Contains(pair) ? "Stay2D" : "Enter2D");
                }
            foreach (KeyValuePair<Collider2D, Collider2D> pair in s_contacts)
                if (!now.Contains(pair) && pair.Key.Live && pair.Value.Live) Send(pair, "Exit2D");
            s_contacts = now;
        }

        static void Send(KeyValuePair<Collider2D, Collider2D> pair, string phase)
        {
            bool trigger = pair.Key.isTrigger || pair.Value.isTrigger;
            Notify(pair.Key, pair.Value, trigger, phase);
            Notify(pair.Value, pair.Key, trigger, phase);
        }

        // The message goes to the collider's object and to the object of its body.
        static void Notify(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            object arg = trigger ? (object)other : new Collision2D { m_collider = other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            Rigidbody2D rb = self.attachedRigidbody;
            foreach (GameObject go in rb != null && rb.gameObject != self.gameObject ? new[] { self.gameObject, rb.gameObject } : new[] { self.gameObject })
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour && !c.IsDestroyed && ((MonoBehaviour)c).m_awoken) World.Call((MonoBehaviour)c, message, arg);
        }
    }
}

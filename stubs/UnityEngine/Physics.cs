// A stand-in for the Unity engine: boxes, bodies, contacts and line casts, done plainly.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
        internal Vector2 force;
        public void AddForce(Vector2 f) { force += f; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// The box ignores the object's rotation and scale, unlike Unity, where a BoxCollider2D
        /// turns and scales with its transform.
        /// </summary>
        internal (float x0, float y0, float x1, float y1) Bounds(Vector2 at) =>
            (at.x + offset.x - size.x / 2, at.y + offset.y - size.y / 2, at.x + offset.x + size.x / 2, at.y + offset.y + size.y / 2);
        internal (float x0, float y0, float x1, float y1) Bounds() => Bounds(transform.position);
        internal bool Live => enabled && gameObject.alive && gameObject.activeSelf;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        const float gravity = 9.81f, touch = 0.001f;
        internal static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Boxes() =>
            Engine.objects.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.Live).ToList();

        /// <summary>True when the segment crosses an enabled box on an active object whose layer is in the mask.</summary>
        public static bool Linecast(Vector2 from, Vector2 to, int layerMask)
        {
            // Only live box colliders are tested, and a plain bool is returned, unlike Unity,
            // whose Linecast returns a RaycastHit2D with the hit point and collider.
            foreach (var box in Boxes().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                var (x0, y0, x1, y1) = box.Bounds();
                float t0 = 0, t1 = 1;
                if (Clip(from.x, to.x - from.x, x0, x1, ref t0, ref t1) && Clip(from.y, to.y - from.y, y0, y1, ref t0, ref t1)) return true;
            }
            return false;
        }

        static bool Clip(float p, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (d == 0) return p >= lo && p <= hi;
            float a = (lo - p) / d, b = (hi - p) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        /// <summary>Moves the bodies, pushes them out of solid boxes without a body, then sends the contact messages.</summary>
        internal static void Step()
        {
            var boxes = Boxes();
            var moving = boxes.Where(b => b.GetComponent<Rigidbody2D>() != null).ToHashSet();
            var solids = boxes.Where(b => !b.isTrigger && !moving.Contains(b)).ToList();
            foreach (var body in Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                if (!body.isKinematic) body.velocity = body.velocity + new Vector2(0, -gravity * body.gravityScale * Time.deltaTime) + body.force * Time.deltaTime;
                body.force = new Vector2();
                Vector2 before = body.transform.position;
                Move(body, before + body.velocity * Time.deltaTime);
                if (body.isKinematic) continue;
                // Bodies are pushed only out of solid boxes that have no body, whereas Unity also
                // resolves contacts between two bodies.
                foreach (var own in boxes.Where(b => b.gameObject == body.gameObject && !b.isTrigger))
                    foreach (var solid in solids) PushOut(body, own, solid, before);
            }

            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (a.gameObject == b.gameObject || (!moving.Contains(a) && !moving.Contains(b))) continue;
                    var (ax0, ay0, ax1, ay1) = a.Bounds();
                    var (bx0, by0, bx1, by1) = b.Bounds();
                    if (Math.Min(ax1, bx1) - Math.Max(ax0, bx0) > -touch && Math.Min(ay1, by1) - Math.Max(ay0, by0) > -touch) now.Add((a, b));
                }
            var events = new List<(BoxCollider2D, BoxCollider2D, string)>();
            foreach (var pair in now)
            {
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                // Collisions get only an enter message in this stub; Unity also sends
                // OnCollisionStay2D and OnCollisionExit2D.
                if (!contacts.Contains(pair)) events.Add((pair.Item1, pair.Item2, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D"));
                else if (trigger) events.Add((pair.Item1, pair.Item2, "OnTriggerStay2D"));
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
                events.Add((pair.Item1, pair.Item2, "OnTriggerExit2D"));
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (var (a, b, message) in events)
            {
                Deliver(a.gameObject, b, message);
                Deliver(b.gameObject, a, message);
            }
        }

        /// <summary>
        /// The Collision2D passed here carries only the other object, unlike Unity's, which also
        /// holds contact points, both colliders and relative velocity.
        /// </summary>
        static void Deliver(GameObject target, BoxCollider2D other, string message) =>
            Engine.SendAll(target, message, message == "OnCollisionEnter2D" ? new Collision2D { gameObject = other.gameObject } : other);

        /// <summary>A body moves in x and y only.</summary>
        static void Move(Rigidbody2D body, Vector2 to) => body.transform.position = new Vector3(to.x, to.y, body.transform.position.z);

        static void PushOut(Rigidbody2D body, BoxCollider2D own, BoxCollider2D solid, Vector2 before)
        {
            var (ax0, ay0, ax1, ay1) = own.Bounds();
            var (bx0, by0, bx1, by1) = solid.Bounds();
            float ox = Math.Min(ax1, bx1) - Math.Max(ax0, bx0), oy = Math.Min(ay1, by1) - Math.Max(ay0, by0);
            if (ox <= 0 || oy <= 0) return;
            var (_, py0, _, py1) = own.Bounds(before);
            Vector2 pos = body.transform.position;
            var v = body.velocity;
            if (py0 >= by1 - touch || py1 <= by0 + touch)
            {
                bool up = py0 >= by1 - touch;
                pos.y += up ? oy : -oy;
                if (up ? v.y < 0 : v.y > 0) v.y = 0;
            }
            else
            {
                bool right = ax0 + ax1 > bx0 + bx1;
                pos.x += right ? ox : -ox;
                if (right ? v.x < 0 : v.x > 0) v.x = 0;
            }
            Move(body, pos);
            body.velocity = v;
        }
    }
}

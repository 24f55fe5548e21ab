// Stand-in for the Unity engine's 2D physics (engine not rebuilt): each fixed step moves the bodies, keeps moving circles
// out of static solids, and sends OnTriggerEnter2D / OnCollisionEnter2D once per new contact.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Physics2D
    {
        const float dt = 0.02f, skin = 0.001f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Simulate()
        {
            var moved = new Dictionary<Rigidbody2D, Vector2>();
            var owners = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (GameObject g in EngineLoop.scene)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Rigidbody2D rb) moved[rb] = Vector2.zero;
                        else if (c is Collider2D k && k.enabled) owners[k] = k.Body();

            foreach (Rigidbody2D rb in new List<Rigidbody2D>(moved.Keys))
            {
                rb.velocity += (new Vector2(0, -9.81f) * rb.gravityScale + rb.force / rb.mass) * dt;
                // Angular acceleration divides torque by mass here; Unity divides it by the body's
                // rotational inertia.
                rb.angularVelocity += rb.torque / rb.mass * dt;
                rb.force = Vector2.zero;
                rb.torque = 0;
                Vector2 d = rb.velocity * dt;
                rb.transform.position += (Vector3)d;
                rb.transform.eulerAngles += new Vector3(0, 0, rb.angularVelocity * dt);
                moved[rb] = d;
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D, bool)>();
            foreach (var (a, ra) in owners)
            {
                // Only circle colliders on an active body start a test, so other shapes are only
                // ever the other side, unlike Unity, which tests every shape.
                if (!(a is CircleCollider2D circle) || ra is null || !moved.TryGetValue(ra, out Vector2 d)) continue;
                foreach (var (b, rb) in owners)
                {
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Solid contacts with a collider on any body are skipped, so bodies pass
                    // through each other, whereas Unity resolves them.
                    if (ReferenceEquals(ra, rb) || !trigger && !(rb is null) || now.Contains((b, a))) continue;
                    if (!Sweep(circle, d, b, out Vector2 back, out Vector2 normal, out float depth)) continue;
                    now.Add((a, b));
                    if (!trigger)
                    {
                        ra.transform.position += (Vector3)(back + normal * Math.Max(depth, 0));
                        float into = ra.velocity.x * normal.x + ra.velocity.y * normal.y;
                        // Only the velocity into the surface is removed, with none of the friction
                        // or bounce that Unity applies from physics materials.
                        if (into < 0) ra.velocity -= normal * into;
                    }
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a))) entered.Add((a, b, trigger));
                }
            }
            touching = now;

            // Only enter messages are sent; Unity also sends the Stay and Exit messages, which
            // this stub never raises.
            foreach (var (a, b, trigger) in entered)
            {
                Notify(a, owners[a], trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D(b));
                Notify(b, owners[b], trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D(a));
            }
        }

        // The end of this step's move first, then samples along it, so a fast body does not pass through a small collider.
        static bool Sweep(CircleCollider2D a, Vector2 d, Collider2D b, out Vector2 back, out Vector2 normal, out float depth)
        {
            Vector2 end = a.Center();
            float r = a.WorldRadius();
            int n = (int)Math.Clamp(Math.Ceiling(d.magnitude / Math.Max(r * 0.5f, 0.01f)), 1, 64);
            for (int k = 0; k < n; k++)
            {
                back = d * ((float)(k == 0 ? n : k) / n - 1);
                if (Overlap(end + back, r, b, out normal, out depth)) return true;
            }
            back = normal = Vector2.zero;
            depth = 0;
            return false;
        }

        static bool Overlap(Vector2 c, float r, Collider2D b, out Vector2 normal, out float depth)
        {
            Vector2 center = b.Center();
            if (b is CircleCollider2D circle)
            {
                Vector2 diff = c - center;
                float dist = diff.magnitude;
                normal = dist > 1e-6f ? diff / dist : new Vector2(0, 1);
                depth = r + circle.WorldRadius() - dist;
                return depth >= -skin;
            }
            if (b is BoxCollider2D box)
            {
                Vector2 h = box.Half();
                Vector2 diff = c - new Vector2(Math.Clamp(c.x, center.x - h.x, center.x + h.x), Math.Clamp(c.y, center.y - h.y, center.y + h.y));
                float dist = diff.magnitude;
                if (dist > 1e-6f)
                {
                    normal = diff / dist;
                    depth = r - dist;
                    return depth >= -skin;
                }
                float dx = h.x - Math.Abs(c.x - center.x), dy = h.y - Math.Abs(c.y - center.y);
                normal = dx < dy ? new Vector2(c.x < center.x ? -1 : 1, 0) : new Vector2(0, c.y < center.y ? -1 : 1);
                depth = Math.Min(dx, dy) + r;
                return true;
            }
            normal = Vector2.zero;
            depth = 0;
            return false;
        }

        // Scripts on the collider's object, and on its body's object (as of the step) when that is another one.
        static void Notify(Collider2D self, Rigidbody2D rb, string message, object other)
        {
            Send(self.gameObject);
            if (!(rb is null) && rb.gameObject != self.gameObject) Send(rb.gameObject);

            void Send(GameObject g)
            {
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour m && m.live) EngineLoop.Call(m, message, other);
            }
        }
    }
}

// Stands in for UnityEngine.Physics2D and RaycastHit2D. After each fixed step of the engine it
// moves the bodies, holds the joints, then sends OnTriggerEnter2D (either side a trigger) or
// OnCollisionEnter2D to both sides of every pair of enabled colliders under different roots that
// has started to overlap. BoxCastAll (the game casts with zero direction: the box does not travel)
// and OverlapCircleAll return the enabled colliders overlapping a box or circle.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        // Every layer but "Ignore Raycast", as in Unity.
        internal const int DefaultLayers = ~(1 << 2);

        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        [ModuleInitializer]
        internal static void Hook() => EngineHost.AfterFixedStep += Step;

        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction,
            float distance = Mathf.Infinity, int layerMask = DefaultLayers)
        {
            Quaternion q = Quaternion.Euler(0, 0, angle);
            var box = new Shape2D { c = origin, ax = q * Vector3.right, ay = q * Vector3.up, hx = Mathf.Abs(size.x) / 2f, hy = Mathf.Abs(size.y) / 2f };
            return Overlapping(box, layerMask).Select(c => new RaycastHit2D { collider = c }).ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultLayers)
        {
            return Overlapping(new Shape2D { circle = true, c = point, r = radius }, layerMask).ToArray();
        }

        static IEnumerable<Collider2D> Overlapping(Shape2D shape, int layerMask)
        {
            return Enabled().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Shape2D.Overlap(shape, c.GetShape()));
        }

        static List<Collider2D> Enabled()
        {
            return Live<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
                if (body.gameObject.activeInHierarchy) body.Step(dt);
            var held = new HashSet<Joint2D>();
            foreach (Joint2D joint in Live<Joint2D>()) Hold(joint, held, dt);

            List<Collider2D> cols = Enabled();
            Shape2D[] shapes = cols.Select(c => c.GetShape()).ToArray();
            var now = new List<(Collider2D, Collider2D)>();
            var starts = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (cols[i].transform.root == cols[j].transform.root || !Shape2D.Overlap(shapes[i], shapes[j])) continue;
                    now.Add((cols[i], cols[j]));
                    if (!touching.Contains((cols[i], cols[j])) && !touching.Contains((cols[j], cols[i]))) starts.Add((cols[i], cols[j]));
                }
            touching.Clear();
            touching.UnionWith(now);

            foreach (var (a, b) in starts)
            {
                if (a == null || b == null) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", Describe(b, a));
                    Send(b, "OnCollisionEnter2D", Describe(a, b));
                }
            }
        }

        // What `self` receives about `other`.
        static Collision2D Describe(Collider2D other, Collider2D self)
        {
            return new Collision2D { collider = other, otherCollider = self, relativeVelocity = Velocity(self) - Velocity(other) };
        }

        static Vector2 Velocity(Collider2D c)
        {
            Rigidbody2D body = c.attachedRigidbody;
            return body != null ? body.velocity : Vector2.zero;
        }

        // The collider's object gets the message (each MonoBehaviour on it, by name), and so does
        // its body's object when that differs.
        static void Send(Collider2D c, string message, object arg)
        {
            if (c == null) return;
            GameObject own = c.gameObject;
            Rigidbody2D body = c.attachedRigidbody;
            own.SendMessage(message, arg);
            if (body != null && body.gameObject != own) body.gameObject.SendMessage(message, arg);
        }

        // Components on active objects, enabled or not.
        static T[] Live<T>() where T : Object => Object.FindObjectsOfType<T>();

        static void Hold(Joint2D joint, HashSet<Joint2D> held, float dt)
        {
            if (!held.Add(joint)) return;
            if (joint.connectedBody != null)
                foreach (Joint2D up in joint.connectedBody.GetComponents<Joint2D>()) Hold(up, held, dt);
            joint.Hold(dt);
        }
    }
}

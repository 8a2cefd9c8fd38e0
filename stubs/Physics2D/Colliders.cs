// Stands in for UnityEngine.Collider2D, BoxCollider2D, CircleCollider2D and Collision2D: boxes and
// circles placed on their transform (offset, rotation and lossy scale), tested for overlap by
// Physics2D after each fixed step and by its casts.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Shape2D s = GetShape();
                Vector2 e = s.circle ? new Vector2(s.r, s.r)
                    : new Vector2(s.hx * Mathf.Abs(s.ax.x) + s.hy * Mathf.Abs(s.ay.x), s.hx * Mathf.Abs(s.ax.y) + s.hy * Mathf.Abs(s.ay.y));
                return new Bounds(new Vector3(s.c.x, s.c.y, transform.position.z), e * 2f);
            }
        }

        internal abstract Shape2D GetShape();

        internal Shape2D Box(Vector2 size)
        {
            Vector3 scale = transform.lossyScale;
            return new Shape2D
            {
                c = transform.TransformPoint(offset),
                ax = transform.rotation * Vector3.right,
                ay = transform.rotation * Vector3.up,
                hx = Mathf.Abs(size.x * scale.x) / 2f,
                hy = Mathf.Abs(size.y * scale.y) / 2f,
            };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Shape2D GetShape() => Box(size);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Shape2D GetShape()
        {
            Vector3 scale = transform.lossyScale;
            return new Shape2D { circle = true, c = transform.TransformPoint(offset), r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)) };
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
    }

    // A box (centre, unit axes, half sizes) or a circle, in world units.
    internal struct Shape2D
    {
        public bool circle;
        public Vector2 c, ax, ay;
        public float hx, hy, r;

        public static bool Overlap(Shape2D a, Shape2D b)
        {
            if (a.circle && b.circle) return (a.c - b.c).sqrMagnitude < (a.r + b.r) * (a.r + b.r);
            if (a.circle) return BoxCircle(b, a);
            if (b.circle) return BoxCircle(a, b);
            foreach (Vector2 axis in new[] { a.ax, a.ay, b.ax, b.ay })
                if (a.Reach(axis) + b.Reach(axis) <= Mathf.Abs(Vector2.Dot(b.c - a.c, axis))) return false;
            return true;
        }

        float Reach(Vector2 axis) => hx * Mathf.Abs(Vector2.Dot(ax, axis)) + hy * Mathf.Abs(Vector2.Dot(ay, axis));

        static bool BoxCircle(Shape2D box, Shape2D circle)
        {
            Vector2 d = circle.c - box.c;
            float x = Vector2.Dot(d, box.ax), y = Vector2.Dot(d, box.ay);
            if (Mathf.Abs(x) < box.hx && Mathf.Abs(y) < box.hy) return true;
            Vector2 near = box.c + box.ax * Mathf.Clamp(x, -box.hx, box.hx) + box.ay * Mathf.Clamp(y, -box.hy, box.hy);
            return (circle.c - near).sqrMagnitude < circle.r * circle.r;
        }
    }
}

// Stands in for UnityEngine.Rigidbody2D: a plain body that moves by its velocity
// each fixed step (no gravity, no collision response). Physics2D drives the steps.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float drag { get; set; }
        public bool isKinematic { get; set; }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public float rotation
        {
            get => transform.eulerAngles.z;
            set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
        }

        internal void Step(float dt)
        {
            if (drag > 0) velocity *= 1f / (1f + drag * dt);
            if (velocity != Vector2.zero) position += velocity * dt;
            if (angularVelocity != 0) rotation += angularVelocity * dt;
        }
    }
}

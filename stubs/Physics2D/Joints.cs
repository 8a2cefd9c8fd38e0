// Stands in for UnityEngine.Joint2D, HingeJoint2D, JointMotor2D and JointAngleLimits2D: an enabled
// joint keeps its body at the offset and turn it had from its connected body (or from the world
// when there is none) when first stepped or re-enabled, held in the connected body's frame; a
// hinge's motor turns the body about the joint at motorSpeed degrees a second and counts jointAngle.
namespace UnityEngine
{
    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public struct JointAngleLimits2D
    {
        public float min;
        public float max;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }

        // Recorded when first stepped or re-enabled (not copied by Instantiate).
        [System.NonSerialized] bool held;
        [System.NonSerialized] Vector2 heldOffset;
        [System.NonSerialized] float heldTurn;

        internal virtual float Angle => 0f;
        internal virtual void Advance(float dt) { }

        // One fixed step: the connected body has already been placed.
        internal void Hold(float dt)
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            if (!enabled || !gameObject.activeInHierarchy || body == null) { held = false; return; }
            bool world = connectedBody == null;
            Vector2 basePos = world ? Vector2.zero : connectedBody.position;
            float baseRot = world ? 0f : connectedBody.rotation;
            if (!held)
            {
                heldOffset = Turn(body.position - basePos, -baseRot);
                heldTurn = body.rotation - baseRot - Angle;
                held = true;
            }
            Advance(dt);
            body.position = basePos + Turn(heldOffset, baseRot);
            body.rotation = baseRot + heldTurn + Angle;
        }

        static Vector2 Turn(Vector2 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }
    }

    public class HingeJoint2D : Joint2D
    {
        public bool useMotor { get; set; }
        public JointMotor2D motor { get; set; }
        public bool useLimits { get; set; }
        public JointAngleLimits2D limits { get; set; }
        public float jointAngle { get; private set; }

        internal override float Angle => jointAngle;

        internal override void Advance(float dt)
        {
            if (useMotor) jointAngle += motor.motorSpeed * dt;
            if (useLimits) jointAngle = Mathf.Clamp(jointAngle, limits.min, limits.max);
        }
    }
}

// Stand-in for the Unity engine's Rigidbody2D (engine not rebuilt): a dynamic body moved by Physics2D each fixed step.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        internal Vector2 force;
        internal float torque;

        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public CollisionDetectionMode2D collisionDetectionMode { get; set; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            // Impulse torque is divided by mass here, not by rotational inertia as in Unity.
            if (mode == ForceMode2D.Impulse) angularVelocity += torque / mass;
            else this.torque += torque;
        }
    }

    public enum ForceMode2D { Force, Impulse }

    public enum CollisionDetectionMode2D { Discrete, Continuous }
}

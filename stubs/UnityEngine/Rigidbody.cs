// Stand-in for the game engine's UnityEngine.Rigidbody: the PlayerLoop moves a non-kinematic body by its velocity; no gravity.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float maxDepenetrationVelocity;
        public float mass = 1;
        public float drag;
        public float angularDrag;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;

        public void AddExplosionForce(float force, Vector3 position, float radius)
        {
            Vector3 away = transform.position - position;
            if (away.magnitude <= radius)
            {
                velocity = velocity + away.normalized * (force * (1 - away.magnitude / radius) / mass * Time.fixedDeltaTime);
            }
        }
    }
}

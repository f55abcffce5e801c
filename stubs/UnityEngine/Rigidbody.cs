// Stand-in for the Unity engine: Rigidbody, which keeps its settings (nothing is simulated).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic = false;
        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 velocity = Vector3.zero;
        public RigidbodyConstraints constraints = RigidbodyConstraints.None;
        public RigidbodyInterpolation interpolation = RigidbodyInterpolation.None;
        public CollisionDetectionMode collisionDetectionMode = CollisionDetectionMode.Discrete;

        // Same as freezing or freeing the three rotation axes.
        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set
            {
                if (value)
                    constraints |= RigidbodyConstraints.FreezeRotation;
                else
                    constraints &= ~RigidbodyConstraints.FreezeRotation;
            }
        }

        // A force over one physics step changes the velocity of a body that is not kinematic.
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            if (!isKinematic)
                velocity += force / mass * Time.fixedDeltaTime;
        }
    }
}

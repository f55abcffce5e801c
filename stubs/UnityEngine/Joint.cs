// Stand-in for the Unity engine: joints, which keep the body they connect to.
namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    public class FixedJoint : Joint
    {
    }

    public class SpringJoint : Joint
    {
    }
}

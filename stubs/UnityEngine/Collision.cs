// Stand-in for the Unity engine: Collision, the argument of OnCollisionEnter. Nothing is simulated,
// so no collision is ever sent.
namespace UnityEngine
{
    public class Collision
    {
    }
}

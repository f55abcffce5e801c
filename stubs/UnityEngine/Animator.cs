// Stand-in for the Unity engine: the Animator, which keeps the values the code sets and plays
// nothing.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
	}
}

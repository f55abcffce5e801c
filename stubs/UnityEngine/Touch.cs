// Stand-in for the Unity engine: Touch, one finger on the screen (given by the host).
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
    }
}

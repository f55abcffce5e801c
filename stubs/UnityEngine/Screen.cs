// Stand-in for the Unity engine: Screen, a fixed-size landscape screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
        public static float dpi { get { return 132f; } }
    }
}

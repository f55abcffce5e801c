// Stand-in for the Unity engine: game time, moved by the loop (Host) a fixed step each frame.
namespace UnityEngine
{
    public static class Time
    {
        static float s_timeScale = 1f;
        static float s_fixedDeltaTime = 0.02f;

        public static float time { get { return (float)Host.s_time; } }
        public static float deltaTime { get { return Host.FrameTime * s_timeScale; } }
        public static float realtimeSinceStartup { get { return (float)Host.s_realTime; } }
        public static int frameCount { get { return Host.s_frameCount; } }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_fixedDeltaTime; }
            set { s_fixedDeltaTime = value; }
        }
    }
}

// Stand-in for the Unity engine: Random, a seedable random number source.
namespace UnityEngine
{
    public static class Random
    {
        static int s_Seed = System.Environment.TickCount;
        static System.Random s_Random = new System.Random(s_Seed);

        public static int seed
        {
            get { return s_Seed; }
            set { s_Seed = value; s_Random = new System.Random(value); }
        }

        // A number in [0, 1], both ends included.
        public static float value { get { return (float)(s_Random.Next(0, 16777217) / 16777216.0); } }

        // Float form: min and max both included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // Int form: max is left out (min is returned when max <= min).
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
    }
}

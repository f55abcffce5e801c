// Stand-in for the Unity engine: the log, printed to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message) { Console.WriteLine(Text(message)); }
        /// <summary>
        /// The level shows only as a text prefix; Unity keeps it as the log type and leaves the
        /// message as it is.
        /// </summary>
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }

        // Nothing is drawn.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}

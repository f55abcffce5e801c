// Stand-in for the Unity engine: Input. There are no keys, buttons or touches unless the host
// (the start program or a test) gives them with the Set* calls; a change made between frames
// counts as "down" or "up" during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        struct State
        {
            public bool held;
            public int frame;
        }

        static readonly Dictionary<int, State> s_buttons = new Dictionary<int, State>();
        static readonly Dictionary<KeyCode, State> s_keys = new Dictionary<KeyCode, State>();
        static Vector3 s_mousePosition = Vector3.zero;
        static Touch[] s_touches = new Touch[0];

        // Host side: the pointer, buttons, keys and fingers.
        public static void SetMousePosition(Vector3 position) { s_mousePosition = position; }
        public static void SetMouseButton(int button, bool held) { Set(s_buttons, button, held); }
        public static void SetKey(KeyCode key, bool held) { Set(s_keys, key, held); }
        public static void SetTouches(params Touch[] touches) { s_touches = touches ?? new Touch[0]; }

        static void Set<T>(Dictionary<T, State> states, T id, bool held)
        {
            State s;
            if (states.TryGetValue(id, out s) && s.held == held)
                return;
            s.held = held;
            s.frame = Time.frameCount;
            states[id] = s;
        }

        // In that state now; with changed, only during the frame it changed.
        static bool Is<T>(Dictionary<T, State> states, T id, bool held, bool changed)
        {
            State s;
            if (!states.TryGetValue(id, out s))
                return !held && !changed;
            return s.held == held && (!changed || s.frame == Time.frameCount);
        }

        public static Vector3 mousePosition { get { return s_mousePosition; } }
        public static bool GetMouseButton(int button) { return Is(s_buttons, button, true, false); }
        public static bool GetMouseButtonDown(int button) { return Is(s_buttons, button, true, true); }
        public static bool GetMouseButtonUp(int button) { return Is(s_buttons, button, false, true); }

        public static bool GetKeyDown(KeyCode key) { return Is(s_keys, key, true, true); }

        public static int touchCount { get { return s_touches.Length; } }
        public static Touch GetTouch(int index) { return s_touches[index]; }
    }
}

// Stand-in for the Unity engine: what a coroutine may yield, and the coroutine itself.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Resumes the coroutine once this much game time has passed (at the earliest the next frame).
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    // A running coroutine; yielding it waits until it has finished.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal bool m_done;
        // What the routine last yielded, and when it may go on.
        internal object m_wait;
        internal int m_resumeFrame;
        internal double m_resumeTime;

        internal Coroutine() { }
    }

    // A level load in progress; done once the level is loaded at the end of the frame.
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_isDone;

        public bool isDone { get { return m_isDone; } }
        public float progress { get { return m_isDone ? 1f : 0f; } }
    }
}

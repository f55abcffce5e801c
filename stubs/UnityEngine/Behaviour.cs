// Stand-in for the Unity engine: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        // Turning it off or on calls OnDisable / OnEnable when its object is active.
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (m_gameObject == null || !m_awakened || !m_gameObject.activeInHierarchy)
                    return;
                Host.SendLifecycle(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }
}

// Stand-in for the Unity engine: an object of the scene tree holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        // Assets (Resources placeholders) are outside the scene: never active, found or updated.
        internal bool m_isAsset;
        // Set by DontDestroyOnLoad on a root: kept when a level is loaded.
        internal bool m_keepOnLoad;
        string m_tag = "Untagged";
        int m_layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            Host.AddRoot(this);
        }

        // Made outside the scene (an asset, or a copy still being built).
        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            m_isAsset = isAsset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
        }

        public Transform transform { get { return m_transform; } }

        public GameObject gameObject { get { return this; } }

        public int layer
        {
            get { return m_layer; }
            // Any int is kept here, unlike Unity, which logs an error for a layer outside 0 to 31.
            set { m_layer = value; }
        }

        public string tag
        {
            get { return m_tag; }
            // Any string is kept here, unlike Unity, which throws when the tag is not defined in
            // the project's tag list.
            set { m_tag = value; }
        }

        public bool CompareTag(string tag) { return m_tag == tag; }

        // Shortcuts to this object's components of these types.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf || m_isAsset || m_destroyed)
                    return false;
                Transform p = m_transform.m_parent;
                return p == null || p.m_gameObject.activeInHierarchy;
            }
        }

        // Calls OnEnable/OnDisable (and first Awake) on the subtree whose activity changes.
        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
                Host.Propagate(this, now);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds the components its RequireComponent attributes name first; Awake and OnEnable
        // run now if the object is active.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null)
                        AddComponent(t);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (activeInHierarchy)
                Host.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t && !c.m_destroyed)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                    return c;
            return null;
        }

        // By the type's name (or full name).
        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
                if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.m_destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_components)
                if (c is T t && !c.m_destroyed)
                    list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        // This object and its descendants, depth first; inactive ones only if asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, list);
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++)
                result[i] = (T)(object)list[i];
            return result;
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !m_activeSelf)
                return;
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                    list.Add(c);
            foreach (Transform child in m_transform.m_children)
                child.m_gameObject.CollectInChildren(type, includeInactive, list);
        }

        // This object or the nearest parent that has one.
        public T GetComponentInParent<T>()
        {
            // Every object up to the root is searched here, active or not; Unity's
            // GetComponentInParent skips inactive objects unless asked to include them.
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                T c = t.m_gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        // By name among the active objects of the scene, or by a path "a/b/c" from the roots.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    return null;
                string rest = string.Join("/", parts, 1, parts.Length - 1);
                foreach (GameObject root in Host.Roots())
                {
                    if (root.name != parts[0] || !root.activeInHierarchy)
                        continue;
                    Transform t = rest.Length == 0 ? root.m_transform : root.m_transform.Find(rest);
                    if (t != null && t.m_gameObject.activeInHierarchy)
                        return t.m_gameObject;
                }
                return null;
            }
            foreach (GameObject go in Host.SceneObjects())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Calls the method of that name on every component of this object (not when inactive).
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy)
                return;
            bool received = false;
            foreach (Component c in m_components.ToArray())
                if (!c.m_destroyed && Host.CallMessage(c, methodName, value))
                    received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}

// Stand-in for the Unity engine: the player loop (frames on a fixed game-time step), the scene's
// roots, messages by method name, timed calls, coroutines, destruction and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameTime = 1f / 30f;      // game time per frame (fixed step, no sleeping)
        public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        const double Epsilon = 1e-5;

        internal static double s_time;
        internal static double s_realTime;
        internal static int s_frameCount;
        static bool s_inFrame;

        static readonly List<GameObject> s_roots = new List<GameObject>();

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;   // < 0: once
        }
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> s_destroys = new List<KeyValuePair<Object, double>>();

        class LevelLoad
        {
            public string name;
            public bool additive;
            public AsyncOperation operation;
        }
        static readonly List<LevelLoad> s_loads = new List<LevelLoad>();

        // Runs one frame.
        public static void RunFrame()
        {
            s_inFrame = true;
            List<Component> live = ActiveComponents();
            foreach (Component c in live)
                if (Runs(c) && c.m_awakened && !c.m_started)
                {
                    c.m_started = true;
                    SendLifecycle(c, "Start");
                }
            foreach (Component c in live)
                if (Runs(c) && c.m_started)
                    SendLifecycle(c, "Update");

            RunInvokes();
            RunCoroutines();

            foreach (Component c in ActiveComponents())
                if (Runs(c) && c.m_started)
                    SendLifecycle(c, "LateUpdate");

            // End of the frame.
            RunDestroys();
            RunLoads();

            s_time += FrameTime * Time.timeScale;
            s_realTime += FrameTime;
            s_frameCount++;
            s_inFrame = false;
        }

        // Runs frames until game time has moved by `seconds` (at a time scale of 1).
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
                RunFrame();
        }

        // For tests: destroys every object, clears pending calls, time and stored state.
        public static void Reset()
        {
            foreach (GameObject root in s_roots.ToArray())
                DestroyNow(root);
            s_roots.Clear();
            s_invokes.Clear();
            s_coroutines.Clear();
            s_destroys.Clear();
            s_loads.Clear();
            Resources.Clear();
            s_time = 0;
            s_realTime = 0;
            s_frameCount = 0;
            s_inFrame = false;
            Time.timeScale = 1f;
            Application.s_loadedLevelName = null;
            PlayerPrefs.s_values = null;
        }

        // ---- The scene tree ----

        internal static void AddRoot(GameObject go)
        {
            if (!go.m_isAsset && s_roots.FindIndex(r => ReferenceEquals(r, go)) < 0)
                s_roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            RemoveRef(s_roots, go);
        }

        // By reference: destroyed objects compare equal to each other and to null.
        internal static void RemoveRef<T>(List<T> list, T item) where T : Object
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0)
                list.RemoveAt(i);
        }

        internal static GameObject[] Roots()
        {
            return s_roots.ToArray();
        }

        // Every object of the scene, depth first (inactive ones too).
        internal static List<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in s_roots)
                AddTree(root, list);
            return list;
        }

        static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_transform.m_children)
                AddTree(child.m_gameObject, list);
        }

        static List<Component> ActiveComponents()
        {
            var list = new List<Component>();
            foreach (GameObject root in s_roots.ToArray())
                AddActive(root, list);
            return list;
        }

        static void AddActive(GameObject go, List<Component> list)
        {
            if (!go.m_activeSelf)
                return;
            foreach (Component c in go.m_components)
                if (c is MonoBehaviour)
                    list.Add(c);
            foreach (Transform child in go.m_transform.m_children)
                AddActive(child.m_gameObject, list);
        }

        static bool Enabled(Component c)
        {
            return !(c is Behaviour b) || b.m_enabled;
        }

        // Alive, enabled and on an active object.
        static bool Runs(Component c)
        {
            return !c.m_destroyed && Enabled(c) && c.m_gameObject.activeInHierarchy;
        }

        // ---- Lifecycle ----

        // A component on an active object: Awake the first time, then OnEnable if enabled.
        internal static void Activate(Component c)
        {
            if (!c.m_awakened)
            {
                c.m_awakened = true;
                SendLifecycle(c, "Awake");
            }
            if (Enabled(c) && !c.m_destroyed && c.m_gameObject.activeInHierarchy)
                SendLifecycle(c, "OnEnable");
        }

        static void Deactivate(Component c)
        {
            if (c.m_awakened && Enabled(c))
                SendLifecycle(c, "OnDisable");
            if (c is MonoBehaviour mb)
                StopCoroutines(mb, co => true);
        }

        // The subtree of `go` has become active or inactive. A script's message may change that
        // again meanwhile, so each step checks the state first.
        internal static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c.m_destroyed || go.activeInHierarchy != active)
                    continue;
                if (active)
                    Activate(c);
                else
                    Deactivate(c);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                if (child.m_gameObject.m_activeSelf && child.m_gameObject.activeInHierarchy == active)
                    Propagate(child.m_gameObject, active);
        }

        // ---- Messages by method name ----

        static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();

        // Instance methods of that name, private or public, the most derived first.
        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (s_methods.TryGetValue((type, name), out found))
                return found;
            var list = new List<MethodInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition)
                        list.Add(m);
            found = list.ToArray();
            s_methods[(type, name)] = found;
            return found;
        }

        static MethodInfo Parameterless(Type type, string name)
        {
            foreach (MethodInfo m in Methods(type, name))
                if (m.GetParameters().Length == 0)
                    return m;
            return null;
        }

        static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the loop goes on.
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // Messages go to scripts (MonoBehaviours) only, as in the engine.
        internal static void SendLifecycle(Component c, string message)
        {
            if (!(c is MonoBehaviour))
                return;
            MethodInfo m = Parameterless(c.GetType(), message);
            if (m != null)
                Call(m, c, null);
        }

        // Calls `name` on the component with the value (or with nothing); false if it has no such method.
        internal static bool CallMessage(Component c, string name, object value)
        {
            if (!(c is MonoBehaviour))
                return false;
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Methods(c.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0 && none == null)
                    none = m;
                else if (ps.Length == 1 && one == null &&
                         (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    one = m;
            }
            if (one != null && (value != null || none == null))
                Call(one, c, new[] { value });
            else if (none != null)
                Call(none, c, null);
            else
                return false;
            return true;
        }

        // The IEnumerator returned by the named method.
        internal static IEnumerator CallRoutine(MonoBehaviour mb, string name)
        {
            MethodInfo m = Parameterless(mb.GetType(), name);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                return null;
            return (IEnumerator)Call(m, mb, null);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            s_invokes.Add(new Invocation { target = target, method = method, due = s_time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_invokes.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_invokes.Exists(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            var due = s_invokes.FindAll(i => i.due <= s_time + Epsilon);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Invocation inv in due)
            {
                if (!s_invokes.Contains(inv))
                    continue;
                if (inv.target.m_destroyed)
                {
                    s_invokes.Remove(inv);
                    continue;
                }
                if (inv.rate < 0f)
                    s_invokes.Remove(inv);
                else
                    inv.due += inv.rate;
                MethodInfo m = Parameterless(inv.target.GetType(), inv.method);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                else
                    Call(m, inv.target, null);
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
                if (ReferenceEquals(co.m_owner, owner) && match(co))
                    Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_done = true;
            s_coroutines.Remove(co);
        }

        // Runs the routine to its next yield and notes what it waits for.
        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || co.m_done)
            {
                Finish(co);
                return;
            }
            object y = co.m_routine.Current;
            // Next frame: the one running now is over for it, or the coming one between frames.
            co.m_resumeFrame = s_inFrame ? s_frameCount + 1 : s_frameCount;
            // Any yielded value other than WaitForSeconds, an AsyncOperation, a Coroutine or an
            // IEnumerator just waits for the next frame's coroutine step here. Unity treats some
            // of these differently: WaitForEndOfFrame, for instance, resumes at the end of the
            // same frame.
            if (y is WaitForSeconds w)
                co.m_resumeTime = s_time + w.m_seconds;
            else if (y is IEnumerator nested)
                y = StartCoroutine(co.m_owner, nested, null);
            co.m_wait = y;
        }

        static bool Ready(Coroutine co)
        {
            object y = co.m_wait;
            if (y is Coroutine other)
                return other.m_done;
            if (y is AsyncOperation op)
                return op.m_isDone;
            if (s_frameCount < co.m_resumeFrame)
                return false;
            if (y is WaitForSeconds)
                return s_time >= co.m_resumeTime - Epsilon;
            return true;
        }

        // Resumes the coroutines whose wait has ended.
        static void RunCoroutines()
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done)
                    continue;
                if (co.m_owner.m_destroyed)
                {
                    Finish(co);
                    continue;
                }
                if (Ready(co))
                    Advance(co);
            }
        }

        // ---- Destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_destroys.Add(new KeyValuePair<Object, double>(obj, s_time + delay));
        }

        static void RunDestroys()
        {
            var due = s_destroys.FindAll(d => d.Value <= s_time + Epsilon);
            s_destroys.RemoveAll(d => d.Value <= s_time + Epsilon);
            foreach (var d in due)
                DestroyNow(d.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                AddTree(go, all);
                foreach (GameObject g in all)
                    if (g.activeInHierarchy)
                        foreach (Component c in g.m_components.ToArray())
                            Deactivate(c);
                foreach (GameObject g in all)
                    foreach (Component c in g.m_components.ToArray())
                        if (c.m_awakened)
                            SendLifecycle(c, "OnDestroy");
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_components)
                        Forget(c);
                    g.m_destroyed = true;
                }
                Transform parent = go.m_transform.m_parent;
                if (parent != null)
                    RemoveRef(parent.m_children, go.m_transform);
                else
                    RemoveRoot(go);
            }
            else if (obj is Transform t)
            {
                // Unlike Unity, which refuses to destroy a Transform component and logs an error,
                // this stub destroys the whole GameObject that owns it.
                DestroyNow(t.m_gameObject);
            }
            else if (obj is Component c)
            {
                if (c.m_gameObject.activeInHierarchy)
                    Deactivate(c);
                if (c.m_awakened)
                    SendLifecycle(c, "OnDestroy");
                RemoveRef(c.m_gameObject.m_components, c);
                Forget(c);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        static void Forget(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb)
            {
                CancelInvoke(mb, null);
                StopCoroutines(mb, co => true);
            }
        }

        // ---- Level loads ----

        internal static AsyncOperation QueueLoad(string name, bool additive)
        {
            var load = new LevelLoad { name = name, additive = additive, operation = new AsyncOperation() };
            s_loads.Add(load);
            return load.operation;
        }

        // A level holds nothing of its own: loading one unloads every root not kept (unless additive).
        static void RunLoads()
        {
            LevelLoad[] loads = s_loads.ToArray();
            s_loads.Clear();
            foreach (LevelLoad load in loads)
            {
                if (!load.additive)
                    foreach (GameObject root in s_roots.ToArray())
                        if (!root.m_keepOnLoad)
                            DestroyNow(root);
                Application.s_loadedLevelName = load.name;
                load.operation.m_isDone = true;
                Debug.Log("Loaded level " + load.name);
            }
        }

        // ---- Instantiate ----

        // Copies the object tree with its components' fields, places the copy's root in the scene
        // at the pose given, then wakes it. `pair` hears each original component with its copy.
        internal static GameObject CloneTree(GameObject original, Vector3 position, Quaternion rotation, Action<Component, Component> pair)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var components = new List<Component>();
            GameObject root = CloneObject(original, null, map, components);
            root.name = original.name + "(Clone)";
            foreach (Component c in components)
            {
                Component copy = (Component)map[c];
                if (!(c is Transform))
                    CopyFields(c, copy, map);
                if (pair != null)
                    pair(c, copy);
            }
            root.m_transform.localPosition = position;
            root.m_transform.localRotation = rotation;
            AddRoot(root);
            if (root.activeInHierarchy)
                Propagate(root, true);
            return root;
        }

        static GameObject CloneObject(GameObject o, Transform parent, Dictionary<object, object> map, List<Component> components)
        {
            var g = new GameObject(o.name, false);
            g.m_activeSelf = o.m_activeSelf;
            g.tag = o.tag;
            g.layer = o.layer;
            map[o] = g;
            map[o.m_transform] = g.m_transform;
            components.Add(o.m_transform);
            g.m_transform.localPosition = o.m_transform.localPosition;
            g.m_transform.localRotation = o.m_transform.localRotation;
            g.m_transform.localScale = o.m_transform.localScale;
            if (parent != null)
            {
                g.m_transform.m_parent = parent;
                parent.m_children.Add(g.m_transform);
            }
            foreach (Component c in o.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                var copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                copy.m_gameObject = g;
                if (copy is Behaviour b)
                    b.m_enabled = ((Behaviour)c).m_enabled;
                g.m_components.Add(copy);
                map[c] = copy;
                components.Add(c);
            }
            foreach (Transform child in o.m_transform.m_children)
                CloneObject(child.m_gameObject, g.m_transform, map, components);
            return g;
        }

        // Every instance field the component's own classes declare; engine objects of the
        // copied tree are pointed to their copies, arrays and lists are copied.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            object copy;
            if (map.TryGetValue(value, out copy))
                return copy;
            if (value is Array array)
            {
                var a = (Array)array.Clone();
                for (int i = 0; i < a.Length && a.Rank == 1; i++)
                    a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(Remap(item, map));
                return list;
            }
            // Any other reference, such as a dictionary or an instance of a plain class, is shared
            // between the original and the copy. Unity instead gives the copy its own instances of
            // serializable classes.
            return value;
        }
    }
}

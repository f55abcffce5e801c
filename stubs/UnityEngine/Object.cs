// Stand-in for the Unity engine: the base of every engine object (names, copies, destruction, fake null).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        // True once the object is destroyed: it then compares equal to null, as in the engine.
        internal bool m_destroyed;

        // Kept only: there is no editor to hide the object from.
        public HideFlags hideFlags { get; set; }

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // Copy of an asset that is neither a GameObject nor a Component (textures, materials...).
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_destroyed = false;
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            Transform t = original is GameObject g ? g.transform : original is Component c ? c.transform : null;
            if (t == null)
                return Copy(original, Vector3.zero, Quaternion.identity);
            return Copy(original, t.position, t.rotation);
        }

        // The copy's root is placed at the given pose.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Copy(original, position, rotation);
        }

        static Object Copy(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go)
                return Host.CloneTree(go, position, rotation, null);
            if (original is Component c)
            {
                // Copies the component's GameObject and returns the matching component.
                Component match = null;
                Host.CloneTree(c.gameObject, position, rotation, (from, to) => { if (from == c) match = to; });
                return match;
            }
            Object clone = original.CloneAsset();
            clone.name = original.name + "(Clone)";
            return clone;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // Destroyed at the end of the frame in which the delay has passed.
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            Host.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj))
                return;
            Host.DestroyNow(obj);
        }

        // Keeps the object's root across level loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component c)
                go = c.gameObject;
            if (go != null)
                go.transform.root.gameObject.m_keepOnLoad = true;
        }

        // The components of that type on the scene's active objects.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Host.SceneObjects())
                if (go.activeInHierarchy)
                    found.AddRange(go.GetComponents<T>());
            return found.ToArray();
        }
    }
}

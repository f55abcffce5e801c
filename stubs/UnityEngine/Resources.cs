// Stand-in for the Unity engine: assets by path. The game's art is not here, so every load gives
// a blank placeholder, the same one for the same path: an empty asset GameObject named after the
// path (outside the scene until instantiated), a blank texture or a silent clip.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        const int BlankSize = 4;

        static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(string, Type), Object> s_assets = new Dictionary<(string, Type), Object>();

        public static Object Load(string path)
        {
            return Prefab(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // Components are found on (or added to) the path's placeholder GameObject.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (type == typeof(Object) || type == typeof(GameObject))
                return Prefab(path);
            if (typeof(Component).IsAssignableFrom(type))
                return Prefab(path).GetComponent(type) ?? Prefab(path).AddComponent(type);
            Object asset;
            if (s_assets.TryGetValue((path, type), out asset))
                return asset;
            if (type.IsAssignableFrom(typeof(Texture2D)))
                asset = new Texture2D(BlankSize, BlankSize) { name = LastPart(path) };
            else if (type == typeof(AudioClip))
                asset = new AudioClip(LastPart(path));
            else
                return null;
            s_assets[(path, type)] = asset;
            return asset;
        }

        static GameObject Prefab(string path)
        {
            GameObject go;
            if (!s_prefabs.TryGetValue(path, out go) || go == null)
            {
                go = new GameObject(LastPart(path), true);
                s_prefabs[path] = go;
            }
            return go;
        }

        static string LastPart(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        // The placeholders stay: nothing is released.
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { m_isDone = true };
        }

        // For Host.Reset.
        internal static void Clear()
        {
            s_prefabs.Clear();
            s_assets.Clear();
        }
    }
}

// Stand-in for the Unity engine: level loading and the application's folders.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_loadedLevelName;

        // Loaded at the end of the frame: every root not kept by DontDestroyOnLoad is unloaded.
        public static void LoadLevel(string name)
        {
            Host.QueueLoad(name, false);
        }

        // Loaded at the end of the frame, keeping everything already there.
        public static void LoadLevelAdditive(string name)
        {
            Host.QueueLoad(name, true);
        }

        // Done once the level is loaded at the end of the frame.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Host.QueueLoad(name, false);
        }

        public static string loadedLevelName { get { return s_loadedLevelName; } }

        // Host.PersistentDataPath, created on demand.
        public static string persistentDataPath
        {
            get { return Folder(Host.PersistentDataPath); }
        }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static string temporaryCachePath { get { return Folder(Path.Combine(dataPath, "TemporaryCache")); } }

        static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}

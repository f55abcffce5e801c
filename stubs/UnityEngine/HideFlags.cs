// Stand-in for the Unity engine: how an object shows in the editor (kept, no effect here).
using System;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1
    }
}

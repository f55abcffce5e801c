// Stand-in for the Unity engine: the settings enums of Rigidbody.
namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = FreezeRotationX | FreezeRotationY | FreezeRotationZ,
        FreezeAll = FreezePositionX | FreezePositionY | FreezePositionZ | FreezeRotation
    }

    /// <summary>
    /// Unlike Unity's enum, this stub has no Extrapolate member.
    /// </summary>
    public enum RigidbodyInterpolation
    {
        None,
        Interpolate
    }

    public enum CollisionDetectionMode
    {
        Discrete,
        ContinuousDynamic = 2
    }
}

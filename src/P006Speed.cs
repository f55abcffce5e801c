using UnityEngine;

/// <summary>
/// P006 推杆速度
/// </summary>
public enum P006Speed
{
    /// <summary>
    /// Values run 0 to 2 in this order; normal is the default of an unset field.
    /// </summary>
    normal,
    fast,
    veryfast,
}

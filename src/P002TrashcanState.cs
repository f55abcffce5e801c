using UnityEngine;

/// <summary>
/// 垃圾桶状态枚举
/// </summary>
public enum P002TrashcanState
{
    /// <summary>
    /// open is 0 and the default of an unassigned field; begin is 2.
    /// </summary>
    open,
    close,
    begin,
}

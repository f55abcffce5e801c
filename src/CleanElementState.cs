using UnityEngine;

/// <summary>
/// 垃圾清扫状态
/// </summary>
public enum CleanElementState
{
    /// <summary>
    /// 空闲
    /// </summary>
    Idle,
    /// <summary>
    /// 工作中
    /// </summary>
    Work
}

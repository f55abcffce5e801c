using UnityEngine;

/// <summary>
/// 游戏状态枚举
/// </summary>
public enum P002GameState
{
    /// <summary>
    /// start is 0, so it is the default of an unassigned state.
    /// </summary>
    start,
    clearTheRubbish,
}

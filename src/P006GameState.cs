using UnityEngine;

/// <summary>
/// 游戏状态
/// </summary>
public enum P006GameState
{
    /// <summary>
    /// 准备状态
    /// </summary>
    Ready,

    /// <summary>
    /// 开始游戏状态
    /// </summary>
    Start,

    /// <summary>
    /// 成功状态
    /// </summary>
    Successfully,

    /// <summary>
    /// 失败状态
    /// </summary>
    Failedlly,

    /// <summary>
    /// 游戏引导状态
    /// </summary>
    Guide,
}

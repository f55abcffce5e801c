using UnityEngine;

/// <summary>
/// 游戏P005状态枚举
/// </summary>
public enum P005State
{
    /// <summary>
    /// 开始状态
    /// </summary>
    Start,

    /// <summary>
    /// 准备擦拭
    /// </summary>
    PreWipe,

    /// <summary>
    /// 擦拭状态
    /// </summary>
    Wipe,

    /// <summary>
    /// 清洗状态
    /// </summary>
    Clean,

    /// <summary>
    /// 完成P005
    /// </summary>
    CompleteGame,

    /// <summary>
    /// 结束状态
    /// </summary>
    Finish,
}

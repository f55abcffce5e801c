using UnityEngine;

/// <summary>
/// 绵羊游戏状态枚举
/// </summary>
public enum P004GameState
{
    /// <summary>
    /// 游玩状态
    /// </summary>
    Roam,
    /// <summary>
    /// 胡萝卜替换
    /// </summary>
    CarrotReplaced,
    /// <summary>
    /// 修剪
    /// </summary>
    Shaving,
    /// <summary>
    /// 清洗
    /// </summary>
    Cleanning,
    /// <summary>
    /// 结束
    /// </summary>
    Finish = 4,
}

using UnityEngine;

/// <summary>
/// 绵羊的状态枚举信息
/// </summary>
public enum SheepState
{
    none = 0,           //空状态
    /// <summary>
    /// Only none is pinned; the rest count up by position, so Shaving is 8.
    /// </summary>
    run,                //跑
    Walk,               //行走
    idle,               //发呆
    happy,              //开心
    unhappy,            //不开心
    victory,            //胜利
    Eat,                //绵羊吃东西
    Shaving,            //剃毛
}

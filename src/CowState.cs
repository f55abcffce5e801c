using UnityEngine;

/// <summary>
/// 牛的状态枚举信息
/// </summary>
public enum CowState
{
    none = 0,           //空状态
    Walk = 1,           //行走
    idle = 2,           //发呆
    happy = 3,           //高兴
    /// <summary>
    /// Values from here on are implicit, so angry is 4 and enjoy is 8; inserting a member shifts
    /// every later value.
    /// </summary>
    angry,              //生气
    getangry,            //开始生气
    victory,            //胜利
    MilkCow,            //牛产奶
    enjoy,              //享受梳毛
}

using UnityEngine;

/// <summary>
/// 猪猪状态枚举
/// </summary>
public enum PigState
{
    /// <summary>
    /// Uncomfortable is 0, so it is the default of an unassigned field.
    /// </summary>
    PigStateUncomfortable,      //不舒服
    PigStateEnjoy,              //享受掏耳朵
    PigStateHappy,              //高兴掏耳朵
    PigStatePain,               //疼痛
    PigStateInjection,          //打针
    PigStateVictory,            //胜利
}

using UnityEngine;

/// <summary>
/// 镊子子类型
/// </summary>
public enum P001TweezersType
{
    /// <summary>
    /// Values run 0 to 2 in this order; Normal is the default of an unset field.
    /// </summary>
    P001TweezersTypeNormal,             //镊子 1.普通
    P001TweezersTypeStone,              //镊子 2.石头
    P001TweezersTypeWood,               //镊子 3.木头
}

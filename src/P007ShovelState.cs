/*
 * Shovel states in declared order, from ReadyTake as 0 to None as 6.
 */
using UnityEngine;

/// <summary>
/// 铲子状态枚举
/// </summary>
public enum P007ShovelState
{
    ReadyTake,
    Take,
    TakeOver,
    ReadyPlaced,
    Placed,
    PlacedOver,
    None,
}

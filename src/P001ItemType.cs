using UnityEngine;

/// <summary>
/// 小药箱物体类型
/// </summary>
public enum P001ItemType
{
    /// <summary>
    /// Values are implicit from 0, so Hangtag is 4; reordering changes every later value.
    /// </summary>
    P001ItemTypeShampoo,            //类型 1.洗发水
    P001ItemTypeSyringe,            //类型 2.注射器
    P001ItemTypeSpray,              //类型 3.喷雾
    P001ItemTypeTweezers,           //类型 4.镊子
    P001ItemTypeHangtag,            //类型 5.吊牌
}

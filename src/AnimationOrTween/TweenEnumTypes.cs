//
// 自定义枚举类型定义统一文件
//

using UnityEngine;

namespace AnimationOrTween {
    /// <summary>
    /// Movement direction.
    /// </summary>

    public enum Direction {
        /// <summary>
        /// Reverse and Forward are -1 and 1, so negation swaps them; Toggle is 0.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// Tween disable condition.
    /// </summary>

    public enum DisableCondition {
        /// <summary>
        /// These values line up with Direction.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// Tween enable condition.
    /// </summary>

    public enum EnableCondition {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}

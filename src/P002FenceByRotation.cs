using UnityEngine;

/// <summary>
/// A board hanging from one nail: the collider is on its pivot, which stays where it is, and a
/// drag on it turns the board (RealTarget) up into place.
/// </summary>
public class P002FenceByRotation : P002Fence
{
    void Start()
    {
        NoTouchEffect = true;
    }

    protected override void OnNotifyDrag(Vector2 delta, bool is2D = true)
    {
        Replace();
    }
}

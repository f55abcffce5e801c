using UnityEngine;

/// <summary>
/// A board that is dragged into place: once it comes within 60 screen pixels of its place it
/// snaps there; let go before, it goes back.
/// </summary>
public class P002FenceByPosition : P002Fence
{
    void Start()
    {
        TouchEffectPositionBy = new Vector3(0, 0.1f, 0);
        TouchEffectScaleBy = Vector3.zero;
        TouchEffectRotationBy = Vector3.zero;
    }

    protected override void OnNotifyDrag(Vector2 delta, bool is2D = true)
    {
        base.OnNotifyDrag(delta, is2D);
        Vector2 dis = Camera.main.WorldToScreenPoint(RealTarget.transform.position) - Camera.main.WorldToScreenPoint(CorrectTarget.transform.position);
        if (dis.magnitude < 60)
        {
            Replace();
        }
    }
}

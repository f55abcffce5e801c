using UnityEngine;

/// <summary>
/// Goods that goes off when the player touches it.
/// </summary>
public class P006Bomb : P006Goods
{
    public delegate void EventTriggerBomb();
    public event EventTriggerBomb OnTriggerBomb;

    public static P006Bomb GenerateBomb(int goodsId, Transform parent, float boxRate)
    {
        P006Bomb bomb = Generate<P006Bomb>(goodsId, parent, boxRate);
        DragObject dragObject = bomb.GoodsTarget.AddComponent<DragObject>();
        dragObject.NoTouchEffect = true;
        dragObject.CanDragMove = false;
        dragObject.OnTouchBegin += bomb.OnTouchBomb;
        return bomb;
    }

    protected bool OnTouchBomb(DragObject sender)
    {
        // The bomb goes off once and leaves the track.
        sender.RemoveEventFocus();
        Destroy(gameObject);
        if (OnTriggerBomb != null)
        {
            OnTriggerBomb();
        }
        return true;
    }
}

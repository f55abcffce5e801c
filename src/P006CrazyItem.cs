using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The crazy-mode item: touched on the track, it leaves the track and hangs in the middle of the
/// screen on a spring, where the player scratches its box open.
/// </summary>
public class P006CrazyItem : P006Goods
{
    public delegate void EventSelectedItem(GameObject sender);
    public event EventSelectedItem OnSelectedItemBegin;
    public event EventSelectedItem OnSelectedItemEnd;

    public static P006CrazyItem GenerateItem(int goodsId, Transform parent, float boxRate)
    {
        P006CrazyItem item = Generate<P006CrazyItem>(goodsId, parent, boxRate);
        DragObject dragObject = item.GoodsTarget.AddComponent<DragObject>();
        dragObject.NoTouchEffect = true;
        dragObject.CanDragMove = false;
        dragObject.OnTouchBegin += item.OnTouchItem;
        return item;
    }

    protected bool OnTouchItem(DragObject sender)
    {
        GameObject target = GoodsTarget;
        if (OnSelectedItemBegin != null)
        {
            OnSelectedItemBegin(target);
        }

        // The model leaves the track for good: it takes no more touches as goods and its carrier
        // is removed.
        Destroy(sender);
        target.transform.parent = null;
        Destroy(gameObject);

        // Flies to the middle of the screen at its own depth, then hangs there on a spring.
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(target.transform.position);
        Vector3 center = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, screenPoint.z));
        EventSelectedItem onEnd = OnSelectedItemEnd;
        TweenParms tp = new TweenParms();
        tp.Prop("position", center);
        tp.Ease(EaseType.EaseOutBack);
        tp.OnComplete(() =>
                          {
                              target.AddComponent<Rigidbody>().useGravity = false;
                              target.AddComponent<SpringJoint>();
                              if (onEnd != null)
                              {
                                  onEnd(target);
                              }
                          });
        HOTween.To(target.transform, 0.5f, tp);
        return true;
    }
}

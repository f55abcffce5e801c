using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Goods that the player drags from the track into a basket.
/// </summary>
public class P006Plant : P006Goods
{
    public static P006Plant GeneratePlant(int goodsId, Transform parent, float boxRate)
    {
        P006Plant plant = Generate<P006Plant>(goodsId, parent, boxRate);
        plant.GoodsTarget.AddComponent<DragObject>();
        return plant;
    }

    /// <summary>
    /// Taken in the hand: the goods stops running while it is held.
    /// </summary>
    public void TakeGoods()
    {
        HOTween.Pause(transform);
    }

    /// <summary>
    /// Put back on the track: the goods runs on from where it was taken.
    /// </summary>
    public void PutGoods()
    {
        HOTween.Play(transform);
    }

    /// <summary>
    /// Leaves the track and drops onto the given world point; onDropped runs when it lands and the
    /// goods is then removed.
    /// </summary>
    public void AsRigidbody(Vector3 position, TweenDelegate.TweenCallback onDropped)
    {
        HOTween.Kill(transform);
        TweenParms tp = new TweenParms();
        tp.Prop("position", position);
        tp.OnComplete(() =>
                          {
                              onDropped();
                              Destroy(gameObject);
                          });
        HOTween.To(GoodsTarget.transform, 0.2f, tp);
    }
}

using UnityEngine;

/// <summary>
/// Duster that swaps its take and put icons while dragged.
/// </summary>
public class P005Duster : DragItem
{
    /// <summary>
    /// Icon shown while the duster is taken
    /// </summary>
    public UISprite IconTake;

    /// <summary>
    /// Icon shown while the duster is put back
    /// </summary>
    public UISprite IconPut;

    /// <summary>
    /// Tweener of the take icon
    /// </summary>
    protected Holoville.HOTween.Tweener mIconTakeTweener;

    /// <summary>
    /// Tweener of the put icon
    /// </summary>
    protected Holoville.HOTween.Tweener mIconPutTweener;

    /// <summary>
    /// Move the duster down out of view
    /// </summary>
    public void Leave()
    {
        var tr = this.gameObject.transform;
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(tr);
        var parms1 = new Holoville.HOTween.TweenParms();
        // Drops by the full widget height from wherever the duster is now, so it ends just one
        // height lower.
        parms1.Prop("localPosition", new Vector3(tr.localPosition.x, tr.localPosition.y - bounds.size.y, tr.localPosition.z));
        Holoville.HOTween.HOTween.To(tr, 0.6f, parms1);
    }

    /// <summary>
    /// Show the take icon and hide the put icon when dragging starts
    /// </summary>
    protected override void OnNotifyDragStart()
    {
        base.OnNotifyDragStart();
        // Both icon tweens are killed first so a drag start during a go-back fade can't leave two
        // tweens fighting over the same color.
        KillTweener();

        Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
        parms1.Prop("color", new Color(1, 1, 1, 1));
        parms1.Ease(Holoville.HOTween.EaseType.Linear);
        // Take icon fades to opaque while the put icon fades to clear, both over 0.15 s, so
        // exactly one icon is visible at the end.
        mIconTakeTweener = Holoville.HOTween.HOTween.To(IconTake, 0.15f, parms1);

        parms1 = new Holoville.HOTween.TweenParms();
        parms1.Prop("color", new Color(1, 1, 1, 0));
        parms1.Ease(Holoville.HOTween.EaseType.Linear);
        mIconPutTweener = Holoville.HOTween.HOTween.To(IconPut, 0.15f, parms1);
    }

    /// <summary>
    /// Hide the take icon and show the put icon when the duster goes back
    /// </summary>
    protected override void OnNotifyGoBack()
    {
        base.OnNotifyGoBack();
        // Same kill-first rule as drag start; the fades below run the other way.
        KillTweener();

        Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
        parms1.Prop("color", new Color(1, 1, 1, 0));
        parms1.Ease(Holoville.HOTween.EaseType.Linear);
        mIconTakeTweener = Holoville.HOTween.HOTween.To(IconTake, 0.15f, parms1);

        parms1 = new Holoville.HOTween.TweenParms();
        parms1.Prop("color", new Color(1, 1, 1, 1));
        parms1.Ease(Holoville.HOTween.EaseType.Linear);
        mIconPutTweener = Holoville.HOTween.HOTween.To(IconPut, 0.15f, parms1);
    }

    /// <summary>
    /// Kill the icon tweeners
    /// </summary>
    protected void KillTweener()
    {
        if (mIconTakeTweener != null)
            mIconTakeTweener.Kill();

        if (mIconPutTweener != null)
            mIconPutTweener.Kill();

        // Cleared after killing so a second call finds null and skips Kill.
        mIconPutTweener = null;
        mIconTakeTweener = null;
    }
}

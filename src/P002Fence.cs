using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// A broken fence board. The player puts RealTarget in the pose of CorrectTarget (by moving or by
/// turning it, see the two kinds); it then snaps into place, takes no more touches and reports
/// OnReplaced once.
/// </summary>
public abstract class P002Fence : DragObject
{
    public delegate void EventReplaced();

    public event EventReplaced OnReplaced;

    public GameObject RealTarget;

    public GameObject CorrectTarget;

    public bool IsReplaced;

    protected override void OnNotifyPress(bool isPressed)
    {
        if (isPressed)
        {
            Common.PlaySoundEffect("P002:1010");
        }
        base.OnNotifyPress(isPressed);
    }

    /// <summary>
    /// IsReplaced turns true only when the board is in place, just before OnReplaced, so the
    /// boards mended at the same time report the last of them once.
    /// </summary>
    protected void Replace()
    {
        enabled = false;
        RemoveEventFocus();
        GetComponent<Collider>().enabled = false;
        HOTween.Kill(RealTarget.transform);

        TweenParms parms = new TweenParms();
        parms.Prop("position", CorrectTarget.transform.position);
        parms.Prop("rotation", CorrectTarget.transform.rotation);
        parms.Prop("localScale", CorrectTarget.transform.localScale);
        parms.OnComplete(() =>
        {
            IsReplaced = true;
            if (OnReplaced != null)
                OnReplaced();
        });
        HOTween.To(RealTarget.transform, 0.3f, parms);
    }
}

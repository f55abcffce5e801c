/*
 * A draggable item that bobs in place between its entry and exit. Enter raises it to y 0 and then
 * starts an endless up-and-down loop. StopFloat ends the loop, and Leave drops the item below its
 * own height.
 */
using UnityEngine;
using Holoville.HOTween;

public class P004Grainer : DragItem 
{
    public SkeletonAnimation Animation;

    public ParticleControl Fx;

    public FingerPromptObject Prompt;

    protected Sequence mAniSeq;

    public void PlayFloat()
    {
        mAniSeq = new Sequence();
        // Each half of the loop takes 0.3 s, moving to local (0,15,0) and then back to the origin,
        // so x and z are forced to 0 as well. A loops value of -1 repeats forever.
        mAniSeq.Append(HOTween.To(gameObject.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 15f, 0))));
        mAniSeq.Append(HOTween.To(gameObject.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0))));
        mAniSeq.loops = -1;
        mAniSeq.PlayForward();
    }

    public void StopFloat()
    {
        if (mAniSeq != null)
        {
            mAniSeq.Kill();
            // Only the rotation is reset; the position stays wherever the loop stopped.
            gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            mAniSeq = null;
        }
    }

    private void Start()
    {
        // The skeleton animation starts frozen.
        Animation.timeScale = 0;
        Prompt = new FingerPromptObject();
    }

    public void Enter()
    {
        Transform t = gameObject.transform;
        TweenParms param = new TweenParms();
        param.Prop("localPosition", new Vector3(t.localPosition.x, 0, t.localPosition.z));
        param.Ease(EaseType.EaseOutBack);
        param.OnComplete(() => 
        {
            PlayFloat();
        });
        HOTween.To(t, 0.3f, param);
        Common.PlaySoundEffect("P004:1006");
    }

    public void Leave()
    {
        Transform t = gameObject.transform;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
        TweenParms param = new TweenParms();
        // The target y is minus the widget height minus 20, so a height of 200 gives -220.
        param.Prop("localPosition", new Vector3(t.localPosition.x, - b.size.y - 20, t.localPosition.z));
        HOTween.To(t, 0.3f, param);
        Common.PlaySoundEffect("P004:1006");
    }
}

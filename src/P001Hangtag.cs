/*
 * A draggable tag that drops in and then swings back and forth until it is picked up. Enter tilts
 * it to 15 degrees and tweens its y to its widget height plus 15 after the given delay. When it
 * arrives, it starts PlayFloat. StopFloat kills the swing and zeroes the rotation, and P001Scene
 * calls it when a drag begins.
 */
using Holoville.HOTween;
using UnityEngine;

public class P001Hangtag : P001ToolItem
{
    protected Holoville.HOTween.Sequence mAniSeq;

    public void PlayFloat()
    {
        mAniSeq = new Holoville.HOTween.Sequence();
        mAniSeq.Append(HOTween.To(gameObject.transform, 0.3f, new TweenParms().Prop("localRotation", new Vector3(0, 0, -15))));
        mAniSeq.Append(HOTween.To(gameObject.transform, 0.3f, new TweenParms().Prop("localRotation", new Vector3(0, 0, 15))));
        // With loops = -1, the -15/+15 degree swing repeats until StopFloat kills the sequence.
        mAniSeq.loops = -1;
        mAniSeq.PlayForward();
    }

    public void StopFloat()
    {
        // The guard makes a second StopFloat, or one made before PlayFloat, do nothing.
        if (mAniSeq != null)
        {
            mAniSeq.Kill();
            gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            mAniSeq = null;
        }
    }

    public void Enter(float delay)
    {
        Transform trans = gameObject.transform;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(trans);
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 15));
        TweenParms param = new TweenParms();
        param.Prop("localPosition", new Vector3(trans.localPosition.x, bounds.size.y, trans.localPosition.z) + new Vector3(0, 15, 0));
        param.Delay(delay);
        param.OnComplete(delegate()
        {
            PlayFloat();
        });
        HOTween.To(trans, 0.15f, param);

        Common.PlaySoundEffect("P001:1002");
    }
}

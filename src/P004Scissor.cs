/*
 * Shows a skeleton animation in place of an icon. Take and Play fade the icon out and reveal the
 * skeleton, and Play runs the animation for a set time. Put waits for a delay, then brings the
 * icon back and hides the skeleton.
 */
using Holoville.HOTween;
using UnityEngine;

public class P004Scissor : DragItem
{
    public SkeletonAnimation SkeletonAni;

    public UISprite Icon;

    protected float mAniDuration;

    private void Start()
    {
        SkeletonAni.timeScale = 0f;
        SkeletonAni.renderer.enabled = false;
    }

    private void Update()
    {
        // Counts down the time set by Play. When it reaches zero the animation freezes but stays
        // visible.
        if (mAniDuration > 0)
        {
            mAniDuration -= Time.deltaTime;
            if (mAniDuration <= 0)
            {
                Stop();
            }
        }
    }

    public void Take()
    {
        SkeletonAni.timeScale = 0f;
        SkeletonAni.renderer.enabled = true;
        HOTween.Kill(Icon);
        TweenParms p1 = new TweenParms();
        p1.Prop("color", new Color(1, 1, 1, 0));
        HOTween.To(Icon, 0.15f, p1);
    }

    public void Put(float duration)
    {
        HOTween.Kill(Icon);
        TweenParms p1 = new TweenParms();
        // The tween targets the icon's current colour, so it only waits duration seconds before
        // the icon turns opaque and the skeleton hides.
        p1.Prop("color", Icon.color);
        p1.OnComplete(() =>
        {
            Icon.color = new Color(1, 1, 1, 1);
            SkeletonAni.renderer.enabled = false;
        });
        HOTween.To(Icon, duration, p1);
    }

    public void Play(float duration)
    {
        // A call made while the animation runs only resets the timer. Play(0.5) at 0 s followed by
        // Play(0.5) at 0.3 s stops the animation at 0.8 s.
        if (mAniDuration <= 0)
        {
            SkeletonAni.timeScale = 1f;
            SkeletonAni.renderer.enabled = true;
            HOTween.Kill(Icon);
            TweenParms p1 = new TweenParms();
            p1.Prop("color", new Color(1, 1, 1, 0));
            HOTween.To(Icon, 0.15f, p1);
        }
        mAniDuration = duration;
    }

    public void Stop()
    {
        SkeletonAni.timeScale = 0f;
    }
}

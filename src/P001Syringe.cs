/*
 * Plays the injection. PlaySkeletonAnimation slides the syringe so its trigger point lands on the
 * target, fades the icon out, shows the Spine skeleton and drops event focus. When the move ends,
 * OnMoveOver plays "aniSyringe" once. Its Complete event fades the icon back, hides the skeleton,
 * re-enables the component and sends the tool back.
 */
using Holoville.HOTween;
using UnityEngine;

public class P001Syringe : P001ToolItem
{
    public SkeletonAnimation SkeletonAni;
    public UISprite Icon;

    void Start()
    {
        SkeletonAni.state.Complete += this.OnAnimationCompleted;
        // The skeleton stays hidden until an injection starts.
        SkeletonAni.gameObject.renderer.enabled = false;
    }

    public void PlaySkeletonAnimation(Vector3 targetPosInScreen)
    {
        Vector3 triggerPosInScreen = TriggerPointInScreen();
        triggerPosInScreen.z = 0;
        targetPosInScreen.z = 0;

        {
            TweenParms param = new TweenParms();
            // The new position is current + (target - trigger) in world space, so the trigger
            // point ends on the target. Example: trigger at screen (100,200) and target at
            // (300,250) shift the syringe by the world equivalent of (200,50).
            Vector3 pos = this.transform.position + UICamera.mainCamera.ScreenToWorldPoint(targetPosInScreen) - UICamera.mainCamera.ScreenToWorldPoint(triggerPosInScreen);
            param.Prop("position", pos);
            param.OnComplete(this.OnMoveOver);
            HOTween.To(gameObject.transform, 0.3f, param);
        }

        {
            TweenParms param = new TweenParms();
            param.Prop("color", new Color(1, 1, 1, 0));
            HOTween.To(Icon, 0.3f, param);
        }

        SkeletonAni.renderer.enabled = true;
        // The component is disabled for the whole animation and re-enabled in
        // OnAnimationCompleted.
        this.enabled = false;
        RemoveEventFocus();
    }

    public void OnMoveOver()
    {
        SkeletonAni.state.SetAnimation(0, "aniSyringe", false);
    }

    public void OnAnimationCompleted(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Show Icon
        {
            TweenParms param = new TweenParms();
            param.Prop("color", new Color(1, 1, 1, 1));
            HOTween.To(Icon, 0.3f, param);
        }

        SkeletonAni.renderer.enabled = false;
        this.enabled = true;

        GoBack(true);
    }
}

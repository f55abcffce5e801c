/*
 * Plain class, not a MonoBehaviour, that owns a hint sprite under UI Root and animates it with
 * HOTween. The constructor calls the virtual Init, which creates the icon fully transparent.
 * ShowPrompt places the icon over a world object and loops a fade and a scale pulse. HidePrompt
 * kills those loops and tweens back to scale 1 and zero alpha. Running tweens are held in fields,
 * so each call can kill the previous ones first.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class PromptObject
{
    protected UISprite mPromptIcon;
    protected ABSTweenComponent mPromptColorTweenComponent;
    protected ABSTweenComponent mPromptScaleTweenComponent;
    protected ABSTweenComponent mPromptPosTweenComponent;

    public PromptObject()
    {
        // Init is virtual and runs from the base constructor, so a subclass override runs before
        // the subclass's own constructor body.
        Init();
    }

    public UISprite PromptIcon
    {
        get { return mPromptIcon; }
    }
    
    protected void AddPromptIcon(string uiAtlasPath, string spriteName)
    {
        mPromptIcon = NGUITools.AddSprite(GameObject.Find("UI Root"),
            Resources.Load(uiAtlasPath, typeof(UIAtlas)) as UIAtlas,
            spriteName);
        mPromptIcon.MakePixelPerfect();
        mPromptIcon.name = "Ignore me~";
    }

    protected void StopAllTweener()
    {
        if (mPromptColorTweenComponent != null)
        {
            mPromptColorTweenComponent.Kill();
            mPromptColorTweenComponent = null;
        }
        if (mPromptScaleTweenComponent != null)
        {
            mPromptScaleTweenComponent.Kill();
            mPromptScaleTweenComponent = null;
        }
        if (mPromptPosTweenComponent != null)
        {
            mPromptPosTweenComponent.Kill();
            mPromptPosTweenComponent = null;
        }
    }

    protected virtual void Init()
    {
        AddPromptIcon("UI/P001/Atlas/P001UI", "tip002");
        mPromptIcon.color = new Color(1f, 1f, 1f, 0);
    }

    protected virtual void RefreshPrompt(GameObject promptTarget)
    {
        // Maps the target's world position into screen space with the main camera, then back into
        // the UI camera's world space. Setting z to 0 keeps the icon on the UI plane.
        Vector3 vec = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(promptTarget.transform.position));
        vec.z = 0;
        mPromptIcon.transform.position = vec;
    }

    public virtual void ShowPrompt(GameObject promptTarget, float scale)
    {
        if (promptTarget == null)
        {
            return;
        }
        RefreshPrompt(promptTarget);
        // Old loops are killed before new ones start; otherwise two sequences would drive the same
        // color and scale.
        StopAllTweener();

	    var Sequence = new Sequence();
	    Sequence.Append(HOTween.To(mPromptIcon, 0.6f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 1f))));
	    Sequence.Append(HOTween.To(mPromptIcon, 0.6f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f))));
	    // A loop count of -1 repeats until the sequence is killed.
	    Sequence.loops = -1;
	    mPromptColorTweenComponent = Sequence;
	    mPromptColorTweenComponent.PlayForward();

        mPromptIcon.transform.localScale = new Vector3(scale, scale, 1);

	    Sequence = new Sequence();
	    // Scale pulses 15% around the base, e.g. scale 1 swings between 1.15 and 0.85, with a full
	    // cycle of 1.2 s.
	    Sequence.Append(HOTween.To(mPromptIcon.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(scale + 0.15f * scale, scale + 0.15f * scale, 1))));
	    Sequence.Append(HOTween.To(mPromptIcon.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(scale - 0.15f * scale, scale - 0.15f * scale, 1))));
	    Sequence.loops = -1;
	    mPromptScaleTweenComponent = Sequence;
	    mPromptScaleTweenComponent.PlayForward();
    }

    public virtual void HidePrompt()
    {
        StopAllTweener();

	    var tweenParams = new TweenParms();
	    tweenParams.Prop("localScale", new Vector3(1, 1, 1));
	    // The fade-out tweens are stored, so the next Show or Hide can kill them mid-way.
	    mPromptScaleTweenComponent = HOTween.To(mPromptIcon.transform, 0.3f, tweenParams);
	    tweenParams = new TweenParms();
	    tweenParams.Prop("color", new Color(1f, 1f, 1f, 0));
	    mPromptColorTweenComponent = HOTween.To(mPromptIcon, 0.3f, tweenParams);
    }
}

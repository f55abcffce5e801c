/*
 * Blinks a hand icon over a target with an optional local offset, and fades it out on hide. Init
 * starts the icon transparent. ShowPrompt builds a looping fade sequence in the shared colour
 * tween field, and HidePrompt replaces it with a single fade-out.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 手指点击提示
/// </summary>
/// 
public class FingerClickPromptObject : PromptObject {		
	protected override void Init() {
		
		AddPromptIcon("UI/P004/Atlas/P004","cow_hand");
		mPromptIcon.color = new Color(1, 1, 1, 0);
	
	}
	
	public void ShowPrompt(GameObject promptTarget, Vector3 offset) {
		
		if (promptTarget == null)
		{
			return;
		}
		
		RefreshPrompt(promptTarget);
		
		StopAllTweener();
		// The offset is added to the position that RefreshPrompt just set, so it is relative to
		// the target.
		mPromptIcon.gameObject.transform.localPosition+=offset;
		Sequence seqColor = new Sequence();
		seqColor.Append(
					HOTween.
					To(mPromptIcon,0.3f,new TweenParms().
				Prop("color",new Color(1,1,1,1))
				)
				);
		// Tweening to the colour it already has acts as a 0.5s hold, giving a loop of 0.3s in,
		// 0.5s visible and 0.3s out, 1.1s in all.
		seqColor.Append(
					HOTween.
					To(mPromptIcon,0.5f,new TweenParms().
				Prop("color",new Color(1,1,1,1))
				)
				);
		seqColor.Append(
					HOTween.
					To(mPromptIcon,0.3f,new TweenParms().
				Prop("color",new Color(1,1,1,0))
				)
				);
		seqColor.loops=-1;
		mPromptColorTweenComponent = seqColor;
		mPromptColorTweenComponent.PlayForward();
	}

	public override void HidePrompt() {
		
		StopAllTweener();
		TweenParms parms = new TweenParms();
		parms.Prop("color",new Color(1,1,1,0));
		mPromptColorTweenComponent = HOTween.To(mPromptIcon,0.3f,parms);
		
	}
}

/*
 * Moves a hand icon up and down forever over a target, after a single fade-in. The position loop
 * goes out and back, not out and jump back, and the fade sequence has no loops, so the icon stays
 * visible until HidePrompt.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 手指垂直移动的提示
/// </summary>
public class FingerVerticalPromptObjectYoYo : FingerPromptObject{
  public void ShowPrompt(GameObject promptTarget, float scale,Vector3 offset) {
		
		if (promptTarget == null)
		{
			return;
		}
		
		RefreshPrompt(promptTarget);
		
		StopAllTweener();
		// With no loop count, the icon fades in once and then stays visible.
		Sequence seqColor = new Sequence();
		seqColor.Append(
					HOTween.
					To(mPromptIcon,0.3f,new TweenParms().
				Prop("color",new Color(1,1,1,1))
				)
				);
		mPromptColorTweenComponent = seqColor;
		mPromptColorTweenComponent.PlayForward();
		
		
		Vector3 source = mPromptIcon.transform.localPosition;
		source.x+=offset.x;
		// The y start is shifted by half of offset.y less 40, and offset.x is then cleared so the
		// motion is only along y and z. With offset (20,100,0) from (0,0), the start is (20,10),
		// moving to (20,-90) and back.
		source.y+=offset.y/2.0f-40;
		offset.x=0;
		mPromptIcon.transform.localPosition = source;
		Sequence seqPos = new Sequence();
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.8f,new TweenParms().
				Prop("localPosition",source - offset)
				)
				);
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.8f,new TweenParms().
				Prop("localPosition",source)
				)
				);
		seqPos.loops=-1;
		mPromptPosTweenComponent = seqPos;
		mPromptPosTweenComponent.PlayForward();
	}
}

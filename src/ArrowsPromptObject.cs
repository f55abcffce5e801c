/*
 * Shows an arrow icon over a target, bobbing up and down with a fade-in, and fades it out on hide.
 * Init leaves the icon fully transparent, so it stays invisible until ShowPrompt fades it in.
 * ShowPrompt stores its looping position tween and its fade tween in the inherited tween fields,
 * and HidePrompt replaces them with a fade-out.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 箭头提示
/// 
/// ArrowsPromptObject prompt = PromptManager.Current.AddPromptObject("PromptArrows")
///		as ArrowsPromptObject;
/// prompt.ShowPrompt(gameObject); //在物体上显示
/// prompt.HidePrompt();
/// </summary>
public class ArrowsPromptObject : PromptObject {		
	protected override void Init() {
		AddPromptIcon("UI/P001/Atlas/P001UI","tip001");
		// Alpha 0 hides the icon until a fade-in tween raises it.
		mPromptIcon.color = new Color(1, 1, 1, 0);
		// Turned 90° about z.
		mPromptIcon.transform.localRotation = Quaternion.Euler(0, 0, 90.0f);
	}
		

    public override void ShowPrompt(GameObject promptTarget, float scale) {
		
		if (promptTarget == null)
		{
			return;
		}
		
		RefreshPrompt(promptTarget);
				
		StopAllTweener();
		mPromptIcon.transform.localScale = new Vector3(scale, scale, 1);
		// The icon is lifted 60 units, then loops 0.6s down 15 and 0.6s back; if RefreshPrompt
		// leaves local y at 0, it bobs between 60 and 45.
		Sequence seqPos = new Sequence();
		Vector3 vec = mPromptIcon.transform.localPosition;
		vec.y+=60;
		mPromptIcon.transform.localPosition = vec;
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.6f,new TweenParms().
				Prop("localPosition",vec+new Vector3(0, -15, 0))
				)
				);
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.6f,new TweenParms().
				Prop("localPosition",vec)
				)
				);
		// loops = -1 repeats the sequence with no end, so the bob only stops when another tween
		// call replaces it.
		seqPos.loops=-1;
		mPromptPosTweenComponent = seqPos;
		mPromptPosTweenComponent.PlayForward();			
		
		TweenParms parms = new TweenParms();
		parms.Prop("color",new Color(1,1,1,1));
		mPromptColorTweenComponent = HOTween.To(mPromptIcon,0.3f,parms);
	}

	 /// <summary>
	 /// Only alpha is tweened, so position and scale keep their last values while the icon fades
	 /// out over 0.3s.
	 /// </summary>
	 public override void HidePrompt() {
		StopAllTweener();
		TweenParms parms = new TweenParms();
		parms.Prop("color",new Color(1,1,1,0));
		mPromptColorTweenComponent = HOTween.To(mPromptIcon,0.3f,parms);
	}
}

/*
 * Plays looping hand gestures: a swipe from a target, from a world point along a vector, between
 * two objects, or a slide back to a target. Each show method builds two sequences, a blink and a
 * move, that last 1.1s per cycle and so stay in step. FingerVerticalPromptObject reuses the same
 * icon with a downward swipe.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 手指提示箭头
/// FingerPromptObject prompt = PromptManager.Current.AddPromptObject("PromptFinger")
///		as FingerPromptObject;
/// prompt.ShowPrompt(gameObject); //在物体上显示
/// prompt.HidePrompt();
/// </summary>
/// 
public class FingerPromptObject : PromptObject {		
	/// <summary>
	/// The icon starts at alpha 0 and becomes visible only through the blink sequence.
	/// </summary>
	protected override void Init() {
		
		AddPromptIcon("UI/P004/Atlas/P004","cow_hand");
		mPromptIcon.color = new Color(1, 1, 1, 0);
	
	}
	
	/// <summary>
	/// After a 0.3s hold at target plus offset, the icon slides 150 units right in 0.8s. With
	/// offset (0,20,0) from local (0,0), it moves from (0,20) to (150,20), then jumps back.
	/// </summary>
	public void ShowPrompt(GameObject promptTarget, Vector3 offset) {
		
		if (promptTarget == null)
		{
			return;
		}
		
		RefreshPrompt(promptTarget);
		
		StopAllTweener();
		Sequence seqColor = new Sequence();
		seqColor.Append(
					HOTween.
					To(mPromptIcon,0.3f,new TweenParms().
				Prop("color",new Color(1,1,1,1))
				)
				);
		// A tween to the current colour holds the icon fully visible for 0.5s.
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
		
		
		// The move loop is 0.3s hold plus 0.8s slide, which matches the 1.1s blink loop, so each
		// swipe fades out as it ends.
		Vector3 dest = new Vector3(150, 0, 0);
		Vector3 source = mPromptIcon.transform.localPosition + offset;
		mPromptIcon.transform.localPosition = source;
		Sequence seqPos = new Sequence();
		// This first step tweens to the position just set, which makes a 0.3s pause while the icon
		// fades in.
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.3f,new TweenParms().
				Prop("localPosition",source)
				)
				);
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.8f,new TweenParms().
				Prop("localPosition",source + dest)
				)
				);
		seqPos.loops=-1;
		mPromptPosTweenComponent = seqPos;
		mPromptPosTweenComponent.PlayForward();
	}
	
	/// <summary>
	/// There is no null check and no RefreshPrompt, so start must exist. The icon is placed in
	/// world space and moves from the start point to the start point plus moveDirector.
	/// </summary>
	public void ShowPromptObjectWithDirector(GameObject start,Vector3 moveDirector,Vector3 offset,float scale) {
		StopAllTweener();
		// The start position is projected through the main camera to screen space, then back
		// through the UI camera. This puts a 3D object's spot into the UI camera's world space.
		Vector3 source = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(start.transform.position));
		// z is cleared so the icon lies on the UI plane whatever depth ScreenToWorldPoint returns.
		source.z = 0;
		source = source + offset;
		Vector3 dest = moveDirector + source;
		// The scale is applied to all three axes, including z.
		mPromptIcon.transform.localScale = scale * Vector3.one;
	
		Sequence seqColor = new Sequence();
		seqColor.Append(
					HOTween.
					To(mPromptIcon,0.3f,new TweenParms().
				Prop("color",new Color(1,1,1,1))
				)
				);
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
		
		
		mPromptIcon.transform.position = source;
		Sequence seqPos = new Sequence();
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.3f,new TweenParms().
				Prop("position",source)
				)
				);
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.8f,new TweenParms().
				Prop("position",dest)
				)
				);
		seqPos.loops=-1;
		mPromptPosTweenComponent = seqPos;
		mPromptPosTweenComponent.PlayForward();
	}
	
	/// <summary>
	/// Both ends are projected from the main camera into UI world space with z cleared, and the
	/// icon swipes from start plus offsetStart to end plus offsetEnd. Neither object may be null.
	/// </summary>
	public void ShowPromptObjectToObject(GameObject start,GameObject end,Vector3 offsetStart,Vector3 offsetEnd) {
		
		StopAllTweener();
		Vector3 source = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(start.transform.position));
		source.z = 0;
		source = source + offsetStart;
		Vector3 dest = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(end.transform.position));
		dest.z = 0;
		dest = dest + offsetEnd;
		
		Sequence seqColor = new Sequence();
		seqColor.Append(
					HOTween.
					To(mPromptIcon,0.3f,new TweenParms().
				Prop("color",new Color(1,1,1,1))
				)
				);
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
		
		
		mPromptIcon.transform.position = source;
		Sequence seqPos = new Sequence();
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.3f,new TweenParms().
				Prop("position",source)
				)
				);
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.8f,new TweenParms().
				Prop("position",dest)
				)
				);
		seqPos.loops=-1;
		mPromptPosTweenComponent = seqPos;
		mPromptPosTweenComponent.PlayForward();
	}
	
	/// <summary>
	/// The swipe runs backwards here. It starts at moveOffset away from target plus offset and
	/// slides onto it. With moveOffset (100,0,0), the icon travels 100 units right to left.
	/// </summary>
	public void ShowPromptRightToLeft(GameObject promptTarget, Vector3 offset,Vector3 moveOffset)
	{
		
		if (promptTarget == null)
		{
			return;
		}
		
		RefreshPrompt(promptTarget);
		
		StopAllTweener();
		Sequence seqColor = new Sequence();
		seqColor.Append(
					HOTween.
					To(mPromptIcon,0.3f,new TweenParms().
				Prop("color",new Color(1,1,1,1))
				)
				);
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
		
		
		Vector3 source = mPromptIcon.transform.localPosition + offset;
		mPromptIcon.transform.localPosition = source+moveOffset;
		Sequence seqPos = new Sequence();
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.3f,new TweenParms().
				Prop("localPosition",source+moveOffset)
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
		

   
	/// <summary>
	/// The scale argument is ignored, and the call delegates with a zero offset.
	/// </summary>
	public override void ShowPrompt(GameObject promptTarget, float scale) {
		ShowPrompt(promptTarget,Vector3.zero);
	}

	public override void HidePrompt() {
		
		StopAllTweener();
		TweenParms parms = new TweenParms();
		parms.Prop("color",new Color(1,1,1,0));
		mPromptColorTweenComponent = HOTween.To(mPromptIcon,0.3f,parms);
		
	}
}


/// <summary>
/// 手指垂直移动的提示
/// </summary>
public class FingerVerticalPromptObject:FingerPromptObject{
	
  /// <summary>
  /// The icon starts 75 units above its refreshed position (half of 150), holds 0.3s, then slides
  /// 150 down in 0.8s. From local y 0, it runs from 75 to -75.
  /// </summary>
  public override void ShowPrompt(GameObject promptTarget, float scale) {
		
		if (promptTarget == null)
		{
			return;
		}
		
		RefreshPrompt(promptTarget);
		
		StopAllTweener();
		Sequence seqColor = new Sequence();
		seqColor.Append(
					HOTween.
					To(mPromptIcon,0.3f,new TweenParms().
				Prop("color",new Color(1,1,1,1))
				)
				);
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
		
		
		Vector3 dest = new Vector3(0, 150, 0);
		Vector3 source = mPromptIcon.transform.localPosition;
		source.y+=dest.y/2.0f;
		mPromptIcon.transform.localPosition = source;
		Sequence seqPos = new Sequence();
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.3f,new TweenParms().
				Prop("localPosition",source)
				)
				);
		seqPos.Append(
					HOTween.
					To(mPromptIcon.transform,0.8f,new TweenParms().
				Prop("localPosition",source - dest)
				)
				);
		seqPos.loops=-1;
		mPromptPosTweenComponent = seqPos;
		mPromptPosTweenComponent.PlayForward();
	}
}

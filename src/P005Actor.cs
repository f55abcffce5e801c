/*
 * Drives a cow through a small state machine. Setting CurrentState stops sound P005:1020 and
 * cancels its scheduled repeat, then picks a sound and an animation clip from the mAnimations
 * table built in Awake. When a clip finishes, OnNotifyAnimationCompleted looks its name up in that
 * table and chains to the next state: angry and getangry alternate, and one-shot states return to
 * idle or Walk. Awake also gathers up to six dirt children as P005Disease components in Soil,
 * which ShowPrompt, HidePrompt and IsClean walk over.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// P005 cow.
/// </summary>
public class P005Cow : Entity
{
	/// <summary>
	/// Soil collection that attached the cow.
	/// </summary>
	public List<P005Disease> Soil = new List<P005Disease>();
	
	/// <summary>
	/// cow current state
	/// </summary>
	protected CowState mCurrentState = CowState.none;
	
	/// <summary>
	///Cow animation.
	/// </summary>
	protected Dictionary<CowState, string> mAnimations = new Dictionary<CowState, string>();
	
	/// <summary>
	/// Gets or sets the current state.
	/// </summary>
	/// <value>
	/// The current state.
	/// </value>
	public CowState CurrentState {
		get {
			return mCurrentState;
		} 
		set	{
			// Assigning the current state again returns here, so the animation does not restart
			// and the repeating sound is not rescheduled.
			if (mCurrentState == value)
				return;
			
			mCurrentState = value;
			
			// Only idle keeps the repeating sound going; every state change stops it and cancels
			// the next repeat before the new case runs.
			Common.StopSoundEffect("P005:1020");
			
			CancelInvoke ("PlayCowSoundEffectRepeat");
			
			switch (mCurrentState) {
			case CowState.idle:
				// Random.Range with int arguments excludes the maximum, so the first repeat comes
				// 6 to 9 whole seconds later.
				Invoke ("PlayCowSoundEffectRepeat", Random.Range (6, 10));
				PlayAnimation (mAnimations [mCurrentState], WrapMode.Loop, 0.3f, 0.9f);
				break;				
			case CowState.MilkCow:
				// This check keeps a second copy of the sound from stacking when milking starts
				// again before the previous copy ends.
				if (!Common.IsPlaySoundEffect ("P005:1009"))
					Common.PlaySoundEffect ("P005:1009");
				
				PlayAnimation (mAnimations [mCurrentState], 0.1f, 0.9f);
				AutoPlayMilkEffect ();
				break;
			case CowState.victory:
				Common.PlaySoundEffect ("P005:1021");
				PlayAnimation (mAnimations [mCurrentState], 0.1f, 0.9f);
				break;				
			case CowState.happy:
				Common.PlaySoundEffect ("P005:1012");
				PlayAnimation (mAnimations [mCurrentState], 0.1f, 0.9f);
				break;				
			case CowState.getangry:
				PlayAnimation (mAnimations [mCurrentState], 0.1f, 0.9f);
                // Resetting to zero makes IsAngry return true until PacifyTimes reaches 4000
                // again.
                PacifyTimes = 0f;
				break;				
			case CowState.angry:
				PlayAnimation (mAnimations [mCurrentState], 0.1f, 0.9f);
				break;				
			case CowState.Walk:
				Common.PlaySoundEffect ("P005:1013");
				PlayAnimation (mAnimations [mCurrentState], WrapMode.Loop, 0.3f, 0.9f);
				break;				
			case CowState.enjoy:
				PlayAnimation (mAnimations [mCurrentState], WrapMode.Loop, 0.1f, 0.9f);
				break;
			}
		}
	}
	
	public float PacifyTimes = 0;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		// Each state handled in the setter needs an entry here, or setting it throws
		// KeyNotFoundException.
		mAnimations.Add (CowState.idle, "an_cow_001_normal_1");
		mAnimations.Add (CowState.angry, "an_cow_001_angry");
		mAnimations.Add (CowState.getangry, "an_cow_001_angrykick");
		mAnimations.Add (CowState.victory, "an_cow_001_victory");
		mAnimations.Add (CowState.Walk, "an_cow_001_walk_1");
		mAnimations.Add (CowState.MilkCow, "an_cow_001_enjoy");
		mAnimations.Add (CowState.happy, "an_cow_001_happy");
		mAnimations.Add (CowState.enjoy, "an_cow_001_enjoy_1");
		
		InitDisease ();
	}
	
	/// <summary>
	/// Plays the cow sound effect.
	/// </summary>
	protected void PlayCowSoundEffectRepeat ()
	{
		if (!Common.IsPlaySoundEffect ("P005:1021"))
			Common.PlaySoundEffect ("P005:1020");
		
		// Reschedules itself, so the sound repeats every 6 to 9 seconds until a state change
		// cancels it; a round is skipped while P005:1021 plays.
		Invoke ("PlayCowSoundEffectRepeat", Random.Range (6, 10));
	}
	
	/// <summary>
	/// Inits the disease.
	/// </summary>
	protected void InitDisease ()
	{
		GameObject go;
		// Children are looked up with the index suffixes 0 to 5, and any that are absent are
		// skipped, so Soil may hold fewer than six entries.
		for (int i = 0; i < 6; i++) {
			go = WJUtils.FindGameObjectByNameInAllChildren (gameObject, "nitu" + i + " 1");
			
			if (go != null)
				Soil.Add (go.AddComponent<P005Disease> ());
		}
	}
	
	/// <summary>
	/// Raises the animation completed event.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	protected override void OnNotifyAnimationCompleted(string name)
	{
		// The first entry whose clip name matches decides the next state. Idle, Walk and enjoy
		// have no case, so they keep looping.
		foreach (KeyValuePair<CowState, string> pair in mAnimations) {
			if (pair.Value == name) {
				switch (pair.Key) {
				case CowState.angry:
					CurrentState = CowState.getangry;
					break;
				case CowState.getangry:
					CurrentState = CowState.angry;
					break;
				case CowState.MilkCow:
					CurrentState = CowState.idle;
					break;
				case CowState.victory:
					CurrentState = CowState.Walk;
					break;
				case CowState.happy:
					CurrentState = CowState.idle;
					break;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Cow walk away
	/// </summary>
	public void WalkAway(string hopathObject, float duration, Holoville.HOTween.Core.TweenDelegate.TweenCallback callback)
	{
		// The parent is moved, not the cow itself. A call made while the parent is still tweening
		// is ignored, and its callback never runs.
		var go = gameObject.transform.parent.gameObject;
		if(!Holoville.HOTween.HOTween.IsTweening(go.transform))
		{
			var parms1 = new Holoville.HOTween.TweenParms();
			parms1.Prop("position", GameObject.Find(hopathObject).GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path());
			parms1.Ease(Holoville.HOTween.EaseType.Linear);
            parms1.OnComplete(callback);
			Holoville.HOTween.HOTween.To(go.transform, duration, parms1);
		}
	}

    /// <summary>
    /// whether or not cow is angry
    /// </summary>
    /// <returns></returns>
    public bool IsAngry()
    {
        // For example, 3999.9 still counts as angry.
        return PacifyTimes < 4000;
    }
	
	/// <summary>
	/// Show disease prompt
	/// </summary>
	public void ShowPrompt()
	{
		foreach(var disease in Soil)
		{
			disease.ShowPrompt(1);
		}
	}

    /// <summary>
    /// Hide disease prompt
    /// </summary>
    public void HidePrompt()
	{
		foreach(var disease in Soil)
		{
			disease.HidePrompt();
		}
	}
	
	/// <summary>
	/// whether or not the cow is clean
	/// </summary>
	/// <returns></returns>
	public bool IsClean()
	{
        // An empty Soil list leaves this true, so a cow with no dirt children counts as clean;
        // otherwise the first uncured entry ends the loop with false.
        bool result = true;

        foreach (var disease in Soil)
        {
            result = disease.IsCured;
            if (!result)
                break;
        }

        return result;
	}
	
	/// <summary>
	/// Auto the play milk effect.
	/// </summary>
	protected void AutoPlayMilkEffect ()
	{
		GameObject go;
		// Each entry into MilkCow spawns a new milk effect under each of locator0 to locator4 that
		// exists, offset slightly on local x.
		for (int i = 0; i < 5; i++) {
			go = WJUtils.FindGameObjectByNameInAllChildren (gameObject, "locator" + i);
			if (go != null) {
				GameObject effect = Resources.Load ("Particles/milk/milk") as GameObject;
				effect = Instantiate (effect) as GameObject;
				Transform tr = effect.transform;
				tr.parent = go.transform;
				tr.localPosition = new Vector3 (-0.03f, 0, 0);
				tr.localRotation = Quaternion.identity;
				tr.localScale = Vector3.one;
				effect.layer = go.layer;
				ParticleControl control = effect.AddComponent<ParticleControl> ();
				control.EmitTime = 0.5f;
			}
		}
	}
}

/// <summary>
/// Adds nothing to P004Disease, but gives the cow's dirt spots their own component type.
/// </summary>
public class P005Disease : P004Disease 
{
}

/*
 * Models a patient with four kinds of treatment target, found by child object name in Start: four
 * wounds, up to five smudges, a fever mark and a hangtag. Setting CurrentItemType first disables
 * every collider and prompt, then enables and prompts only the targets the chosen tool can still
 * treat. IsCured and IsAllCured check those same targets. CurrentState drives animation and sound:
 * each change stops the repeating discomfort sound and plays the clip mapped in mAnimations.
 * OnNotifyAnimationCompleted moves one-shot states on: Injection and Pain return to Uncomfortable,
 * and Victory becomes Happy.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
public class P001Pig : Entity {
	
#region 瓚赽忼

	/// <summary>
	/// Holds four entries, shangkou1 to shangkou4 in order, filled by InitWound.
	/// </summary>
	protected List<P001Wound> mWounds = new List<P001Wound>();
	protected List<P001Disease> mSmudges = new List<P001Disease>();
	protected P001Disease mFever = null;
	protected P001Disease mHangtag = null;
	public ParticleEmitter FeverFx = null;
		
	/// <summary>
	/// Maps each state to its clip name. OnNotifyAnimationCompleted also searches it in reverse to
	/// find the state of a finished clip.
	/// </summary>
	protected Dictionary<PigState, string> mAnimations = new Dictionary<PigState, string>();
		
	/// <summary>
	/// Starts as Victory so that Start's switch to Uncomfortable counts as a change and runs the
	/// setter.
	/// </summary>
	protected PigState mCurrentState = PigState.PigStateVictory;

#endregion

#region 瘓

	public List<P001Wound> Wounds
	{
		get
		{
			return mWounds;
		}
	}
	
	public List<P001Disease> Smudges
	{
		get
		{
			return mSmudges;
		}
	}
		
	public P001Disease Fever
	{
		get
		{
			return mFever;
		}
	}
		
	public P001Disease Hangtag
	{
		get
		{
			return mHangtag;
		}
	}
		
	public PigState CurrentState
	{
		get
		{
			return mCurrentState;
		}
		set
		{
			// Setting the current state again does nothing, so a looping animation is not
			// restarted.
			if (mCurrentState != value)
			{
				mCurrentState = value;
				
				// 軞歎惯
				Common.StopSoundEffect("P001:1014");
				
				// Cancelling here stops the discomfort sound loop whenever the state changes;
				// entering Uncomfortable starts it again after a random delay.
				CancelInvoke("PlayPigUncomfortableEffectRepeat");
				
				switch (mCurrentState)
				{					
					case PigState.PigStateEnjoy:
						PlayAnimation(mAnimations[mCurrentState], WrapMode.Loop, 0.3f, 0.9f);
						break;
						
					case PigState.PigStateHappy:
						PlayAnimation(mAnimations[mCurrentState], WrapMode.Loop, 0.3f, 0.9f);
						break;
						
					case PigState.PigStateInjection:
						// Injection, Pain and Victory play without a loop wrap mode, so their
						// completion callback moves the pig to the next state.
						PlayAnimation(mAnimations[mCurrentState], 0.3f, 0.9f);
						break;
						
					case PigState.PigStatePain:
						PlayAnimation(mAnimations[mCurrentState], 0.1f, 0.9f);
						break;
						
					case PigState.PigStateUncomfortable:
						// Random.Range with integers excludes the maximum, so the first sound
						// comes after 6 to 9 seconds.
						Invoke("PlayPigUncomfortableEffectRepeat",Random.Range(6, 10));
						PlayAnimation(mAnimations[mCurrentState], WrapMode.Loop, 0.3f, 0.9f);
						break;
						
					case PigState.PigStateVictory:
						Common.PlaySoundEffect("P001:1010_1");
						Common.PlaySoundEffect("P001:1015", 1.7f, false, 1f);
						PlayAnimation(mAnimations[mCurrentState], 0.3f, 0.9f);
						break;
				}
			}
		}
	}
		
	public P001ItemType CurrentItemType
	{		
		set
		{
			// Clears every target first, so only the chosen tool's targets can be hit. An item
			// type with no case leaves everything disabled.
			DisableColliderAndPrompt();

			switch (value)
			{
				case P001ItemType.P001ItemTypeHangtag:
					mHangtag.DiseaseCollider.SetActive(true);
					mHangtag.ShowPrompt(1);
					break;

				case P001ItemType.P001ItemTypeShampoo:
					foreach (P001Disease each in mSmudges)
					{
						if (!each.IsWiped()) 
						{
							each.DiseaseCollider.SetActive(true);
							each.ShowPrompt(0.6f);
						}
					}					
					break;
			
				case P001ItemType.P001ItemTypeSpray:
					foreach (P001Wound each in mWounds)
					{
						// Spray reaches only unwiped wounds whose dreg is cleared, so tweezers
						// must be used on a wound first.
						if (!each.IsWiped() && each.IsClearDreg())
						{
							each.DiseaseCollider.SetActive(true);
							each.ShowPrompt(0.9f);
						}
					}					
					break;
			
				case P001ItemType.P001ItemTypeSyringe:
					if (!mFever.IsWiped()) 
					{ 
						mFever.DiseaseCollider.SetActive(true); 
						mFever.ShowPrompt(1);
					}
					break;
			
				case P001ItemType.P001ItemTypeTweezers:
					foreach (P001Wound each in mWounds)
					{
						if (!each.IsClearDreg())
						{
							// Tweezers hit the dreg's own mesh collider rather than
							// DiseaseCollider.
							each.Dreg.GetComponent<MeshCollider>().enabled = true;
							each.ShowDregPrompt();
						}
					}
					break;
					
				default:
					break;
			}	
		}
	}

#endregion
	
#region Unity ぎ堲

	void Start () 
	{
		InitWound();
		InitSmudges();
		InitFever();
		InitHangtag();
		
		mAnimations.Add(PigState.PigStateEnjoy, "an_pig_001_enjoy");
		mAnimations.Add(PigState.PigStateHappy, "an_pig_001_happy_1");
		mAnimations.Add(PigState.PigStateInjection, "an_pig_001_injection");
		mAnimations.Add(PigState.PigStatePain, "an_pig_001_pain");
		mAnimations.Add(PigState.PigStateUncomfortable, "an_pig_001_uncomfortable");
		mAnimations.Add(PigState.PigStateVictory, "an_pig_001_victory");
	
		CurrentState = PigState.PigStateUncomfortable;
	}

		
	protected override void OnNotifyAnimationCompleted(string name)
	{
		// Reverse lookup by clip name. Finished clips for Enjoy, Happy and Uncomfortable match no
		// case and leave the state as it is.
		foreach (KeyValuePair<PigState, string> pair in mAnimations)
		{
			if (pair.Value == name)
			{
				switch (pair.Key)
				{
					case PigState.PigStateInjection:
					case PigState.PigStatePain:
						CurrentState = PigState.PigStateUncomfortable;
						break;
					
					case PigState.PigStateVictory:
						CurrentState = PigState.PigStateHappy;
						break;
				}
				
				break;
			}
		}
	}
#endregion
	
#region Scope control <End>

	protected void InitHangtag()
	{
		GameObject go = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "diaopai");
		P001Disease hangtag = go.AddComponent<P001Disease>();
		hangtag.DiseaseCollider = go;
		// The hangtag's mesh is both the mark and its collider, and it is hidden;
		// IsNeedUpdatePromptPos makes its prompt follow it every frame.
		go.renderer.enabled = false;
		hangtag.TipName = "tip004";
		mHangtag = hangtag;
		mHangtag.IsNeedUpdatePromptPos = true;
	}
	
	protected void InitWound()
    {
		string baseName = "shangkou";
		
		for(int i = 1; i <= 4; ++i)
		{
			string name = baseName + i;
			GameObject go = WJUtils.FindGameObjectByNameInAllChildren(gameObject, name);

			P001Wound wound = go.AddComponent<P001Wound>();
			wound.DiseaseCollider = WJUtils.FindGameObjectByNameInAllChildren(gameObject, name + "_1");

			// Wound 1 has no dreg. Wounds 2 to 4 take mu1 to mu3, and wound 4 is also set to the
			// stone type.
			if (i == 2)
			{
				wound.Dreg = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "mu1");
			}
			else if (i == 3)
			{
				wound.Dreg = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "mu2");
			}
			else if (i == 4)
			{
				wound.Dreg = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "mu3");
				wound.Type = P001TweezersType.P001TweezersTypeStone;
			}
			
			mWounds.Add(wound);
        }
    }
	
	protected void InitSmudges()
    {
		string baseName = "nitu";
		
		for(int i = 1; i <= 5; ++i)
		{
			GameObject go = WJUtils.FindGameObjectByNameInAllChildren(gameObject, baseName + i);	
			// Smudge objects that are not found are skipped, so the list holds at most five.
			if (go != null)
			{
				P001Disease smudge = go.AddComponent<P001Disease>();
				smudge.DiseaseCollider = WJUtils.FindGameObjectByNameInAllChildren(gameObject, baseName + i + "_1");			
				mSmudges.Add(smudge);
			}
		}
    }
	
	protected void InitFever()
	{
		GameObject go = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "fashao 1");	
		P001Disease fever = go.AddComponent<P001Disease>();
		fever.DiseaseCollider = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "dazhen_1");
		// The fever mark pulses its alpha between 0.6 and 1, taking 1.5 s each way.
		fever.Flash(0.6f, 1, 1.5f);
		mFever = fever;
		
		FeverFx = ShowParticleEffect(
			"pig_fever", "ear_L", 
			0, new Vector3(-0.15f, -0.5f, 0));
	}
	
	protected void PlayPigUncomfortableEffectRepeat()
	{
		Common.PlaySoundEffect("P001:1014");
		// Schedules itself again, so the sound repeats every 6 to 9 seconds until CurrentState
		// changes.
		Invoke("PlayPigUncomfortableEffectRepeat",Random.Range(6, 10));
	}

#endregion
	
	// </ Scope control >
	
	public bool IsAllCured()
	{
		// The hangtag is not among these checks.
		return IsCured(P001ItemType.P001ItemTypeShampoo)
			&& IsCured(P001ItemType.P001ItemTypeSpray)
			&& IsCured(P001ItemType.P001ItemTypeSyringe)
			&& IsCured(P001ItemType.P001ItemTypeTweezers);
	}
	
	public bool IsCured(P001ItemType type)
	{
		// ret starts false, and each loop stops at the first uncured target. An empty smudge list
		// therefore makes Shampoo report false.
		bool ret = false;
		
		switch (type)
		{				
			case P001ItemType.P001ItemTypeShampoo:
				foreach (P001Disease each in mSmudges)
				{
					ret = each.IsWiped();
					if (!ret)
					{
						break;
					}
				}
				break;
		
			case P001ItemType.P001ItemTypeSpray:
				foreach (P001Wound each in mWounds)
				{
					ret = each.IsWiped();
					if (!ret)
					{
						break;
					}
				}
				break;
		
			case P001ItemType.P001ItemTypeSyringe:
				ret = mFever.IsWiped();
				if (!ret)
				{
					break;
				}
				break;
		
			case P001ItemType.P001ItemTypeTweezers:
				foreach (P001Wound each in mWounds)
				{
					ret = each.IsClearDreg();
					if (!ret)
					{
						break;
					}
				}
				break;
		}
		
		return ret;
	}
	
	public void DisableColliderAndPrompt()
	{
		foreach (P001Wound wound in mWounds)
		{
			wound.DiseaseCollider.SetActive(false);
			wound.HidePrompt();
			wound.HideDregPrompt();
			
			// Wound 1 has no dreg, so it is skipped here.
			if (wound.Dreg != null)
			{
				wound.Dreg.GetComponent<MeshCollider>().enabled = false;
			}
		}
		
		foreach (P001Disease smudge in mSmudges)
		{
			smudge.DiseaseCollider.SetActive(false);
			smudge.HidePrompt();
		}
		
		mFever.DiseaseCollider.SetActive(false);
		mFever.HidePrompt();
		
		mHangtag.DiseaseCollider.SetActive(false);
		mHangtag.HidePrompt();
	}
	
	public ParticleEmitter ShowParticleEffect(string particleName, string locator, float EmitTime,Vector3 offset)
    {
		GameObject particle = null;
		
        GameObject obj = Resources.Load("Particles/" + particleName + "/" + particleName) as GameObject;
        // The locator is searched from this object's parent, so the pig must have a parent
        // transform.
        GameObject locatorGo = WJUtils.FindGameObjectByNameInAllChildren(gameObject.transform.parent.gameObject, locator);
        if (locatorGo != null)
        {
			// < Do. >

            GameObject root = GameObject.Find("UI Root");
			particle = Instantiate(obj) as GameObject;

            if (root != null)
            {
                Transform t = particle.transform;
                // 霡捋嶰ゾ葩
                t.parent = root.transform;
                // 樒躉囀痯窒蛁恀惆扮栺14隔恀恛Ⅱ栺0隓
                t.localPosition = Vector3.zero;
                t.localScale = Vector3.one;
                particle.layer = root.layer;
            }

            if (particle.GetComponent<ParticleControl>() == null)
            {
                particle.AddComponent<ParticleControl>();
            }
			
			ParticleControl particleControl = particle.GetComponent<ParticleControl>();
            particleControl.EmitTime = EmitTime;

			// The offset is added in world space before the position is projected into UI space.
			Vector3 positionWS = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(locatorGo.transform.position + offset));
			positionWS.z = 0;
			particle.transform.position = positionWS;
			
			// </ Do. >
        }
		
		// If the locator is not found, no instance is made and the emitter on the loaded prefab
		// itself is returned.
		return (particle != null ? particle : obj).GetComponent<ParticleEmitter>();
    }
}

/*
 * Owns the sheep model: its state-driven clips and sounds, two wool body layers shaved one after
 * the other, and the wound and fragment-wool patches found by name. Setting CurrentState plays
 * that state's clip and sound, and OnNotifyAnimationCompleted returns one-shot states to idle, or
 * to happy after eating. The movement methods move the parent object along named HOPath objects
 * and call back when done. P004Scene reads progress from Shaving and the disease lists and
 * switches their colliders through this class.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using Holoville.HOTween.Plugins;

public class P004Sheep : Entity
{
	protected SheepState mCurrentState;
	protected bool mIsShaveFinish;
	public List<P004Disease> FragmentWools = new List<P004Disease> ();
	public List<P004Disease> Wounds = new List<P004Disease> ();
	/// <summary>
	/// Layer 0 is shaved first; layer 1 stays hidden until layer 0 is done.
	/// </summary>
	protected SkinnedMeshRenderer[] mWools = new SkinnedMeshRenderer[2];
	protected Dictionary<SheepState, string> mAnimations = new Dictionary<SheepState, string> ();
	/// <summary>
	/// Progress on the current layer, reset to 1 each time a layer finishes.
	/// </summary>
	protected float mShavingValue = 1f; 

	public SheepState CurrentState {
		get {
			return mCurrentState;
		}
		set {
			// Ignoring repeated values keeps looping clips and sounds from restarting, which
			// matters because the scene sets Shaving on every grainer move.
			if (mCurrentState == value) {
				return;
			}
			mCurrentState = value;
			// The run sound is stopped on every change and played again only when entering run.
			Common.StopSoundEffect ("P004:1002");
			switch (mCurrentState) {
			case SheepState.idle:
				PlayAnimation (mAnimations [mCurrentState], WrapMode.Loop, 0.3f, 0.9f);
				break;
			case SheepState.happy:
				PlayAnimation (mAnimations [mCurrentState], 0.1f, 0.9f);
				break;
			case SheepState.run:
				Common.PlaySoundEffect ("P004:1002");
				PlayAnimation (mAnimations [mCurrentState], WrapMode.Loop, 0.05f, 0.9f);
				break;
			case SheepState.unhappy:
				Common.StopSoundEffect ("P004:1021");
				// Stopped first so that the unhappy sound restarts from its beginning.
				Common.PlaySoundEffect ("P004:1021");
				PlayAnimation (mAnimations [mCurrentState], 0.1f, 0.9f);
				break;
			case SheepState.victory:
				Common.PlaySoundEffect ("P004:1022");
				PlayAnimation (mAnimations [mCurrentState], 0.1f, 0.9f);
				break;
			case SheepState.Eat:
				Common.PlaySoundEffect ("P004:1005");
				PlayAnimation (mAnimations [mCurrentState], 0.0f, 0.9f);
				break;
			case SheepState.Shaving:
				if (!Common.IsPlaySoundEffect ("P004:1019")) {
					Common.PlaySoundEffect ("P004:1019");
				}
				PlayAnimation (mAnimations [mCurrentState], 0.2f, 0.9f);
				break;
			case SheepState.Walk:
				Common.PlaySoundEffect ("P002:1018_1");
				PlayAnimation (mAnimations [mCurrentState], WrapMode.Loop, 0.3f, 0.9f);
				break;
			}
		}
	}

	void Awake ()
	{
		mAnimations.Add (SheepState.run, "an_sheep_001_run");
		mAnimations.Add (SheepState.idle, "an_sheep_001_normal_1");
		mAnimations.Add (SheepState.unhappy, "an_sheep_001_unhappy");
		mAnimations.Add (SheepState.happy, "an_sheep_001_happy");
		mAnimations.Add (SheepState.victory, "an_sheep_001_victory");
		mAnimations.Add (SheepState.Eat, "an_sheep_001_eat");
		mAnimations.Add (SheepState.Shaving, "an_sheep_001_jilt");
		mAnimations.Add (SheepState.Walk, "an_sheep_001_walk");
		InitWools ();
		InitDisease ();
	}

	protected void InitDisease ()
	{
		// Looks up the names ending in 0_1 to 5_1 for both prefixes and skips any that are
		// missing, so each list holds between zero and six entries.
		for (int i = 0; i < 6; ++i) {
			GameObject disease = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "shangkou" + i + "_1");
			if (disease != null) {
				Wounds.Add (disease.AddComponent<P004Disease> ());
			}
			disease = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "yangmao" + i + "_1");
			if (disease != null) {
				FragmentWools.Add (disease.AddComponent<P004Disease> ());
			}
		}
	}

	protected void InitWools ()
	{
		mWools [0] = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "body_001").GetComponent<SkinnedMeshRenderer> ();
		mWools [1] = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "body_002").GetComponent<SkinnedMeshRenderer> ();
		for(int i  = 0;i<mWools.Length;++i)
		{
			// Colliders are added here and sized and switched in Start.
			mWools[i].gameObject.AddComponent<BoxCollider>();
		}
	}
	// Use this for initialization
	void Start ()
	{
		for(int i = 0;i<mWools.Length;++i)
		{
			BoxCollider collider = mWools[i].gameObject.GetComponent<BoxCollider>();;
			// Each box shrinks to two thirds of its size, so a size of 3 becomes 2. All boxes are
			// disabled, and then only layer 0's box is re-enabled while layer 1's renderer is
			// hidden.
			collider.size/=1.5f;
			collider.enabled = false;
		}
		mWools[0].gameObject.GetComponent<BoxCollider>().enabled = true;
		mWools[1].enabled = false;
	}

	protected override void OnNotifyAnimationCompleted (string name)
	{
		// Finds the state whose clip name matches and stops at the first match. Victory, idle, run
		// and Walk keep their state.
		foreach (KeyValuePair<SheepState,string> item in mAnimations) {
			if (item.Value == name) {
				switch (item.Key) {
				case SheepState.Eat:
					Common.PlaySoundEffect ("P004:1020");
					CurrentState = SheepState.happy;
					break;
				case SheepState.happy:
					CurrentState = SheepState.idle;
					break;
				case SheepState.Shaving:
					CurrentState = SheepState.idle;
					break;
				case SheepState.unhappy:
					CurrentState = SheepState.idle;
					break;
				case SheepState.victory:
					break;
				}
				break;
			}
		}
	}

	public void GoBack (TweenDelegate.TweenCallback callback)
	{
		DoHOPath ("HoPathGoToSrcPos", 2f, callback);
	}
	
	public void Run (TweenDelegate.TweenCallback callback)
	{
		DoHOPath ("HoPathRun", 6f, callback);
	}

	public void Enter (TweenDelegate.TweenCallback callback)
	{
		DoHOPath ("HoPathEnter", 2f, callback);
	}

	public void GoToShave (TweenDelegate.TweenCallback callback)
	{
		DoHOPath ("HoPathGoToShave", 2f, callback);
	}

	public void GoAway (TweenDelegate.TweenCallback callback)
	{
		DoHOPath ("HoPathLeave", 5f, callback,SheepState.Walk);
	}

	public void GoToVictory (TweenDelegate.TweenCallback callback)
	{
		DoHOPath ("HoPathVictory", 2.5f, callback);
	}

	public GameObject QueryCurrentShavingObject ()
	{
		GameObject res = null;
		for(int i = 0;i<mWools.Length;++i)
		{
			// Returns the first layer with alpha above 0.1: the outer layer until it fades, then
			// the inner layer, then null.
			if (mWools [i].material.color.a > 0.1f) {
				res =  mWools [i].gameObject;
				break;
			}
		}
		return res;
	}

	public bool Shaving ()
	{
		bool isDone = false;
		for(int i = 0;i<mWools.Length;++i)
		{
			if (mWools [i].material.color.a > 0.1f) {
				// Each call takes 0.01 from the active layer, so starting at 1 the value drops
				// below zero after about 100 calls and that layer is finished.
				mShavingValue -= .01f;
				if (mShavingValue < 0f) {
					mShavingValue = 1;
					isDone = true;
					mWools [i].gameObject.GetComponent<BoxCollider> ().enabled = false;
					// Finishing layer 0 hands the collider and visibility to layer 1, and
					// finishing the last layer sets mIsShaveFinish.
					if (i + 1 < mWools.Length) {
						mWools [i + 1].gameObject.GetComponent<BoxCollider> ().enabled = true;
						mWools [i + 1].enabled = true;
					} else {
						mIsShaveFinish = true;
					}
					TweenParms parms = new TweenParms ().Prop ("color", new Color (1, 1, 1, 0)).Ease (EaseType.Linear);
					HOTween.To (mWools [i].material, 0.3f, parms);
				} 
				// Only the first layer with alpha above 0.1 is worked on per call.
				break;
			}
		}
		return isDone;
	}

	public bool IsShaveFinish ()
	{
		return mIsShaveFinish;
	}

	public void EnableWoundsCollider ()
	{
		DisableDiseaseCollider ();
		foreach (P004Disease item in Wounds) {
			if(!item.IsCured) {
				item.Collider.enabled = true;
			}
		}
	}

	public void ShowWoundsPrompt ()
	{
		foreach (P004Disease item in Wounds) {
			item.ShowPrompt (.4f);
		}
	}

	public void HideWoundsPrompt ()
	{
		foreach (P004Disease item in Wounds) {
			item.HidePrompt ();
		}
	}

	public void ShowFragmentWoolsPrompt ()
	{
		foreach (P004Disease item in FragmentWools) {
			item.ShowPrompt (.4f);
		}
	}
	
	public void HideFragmentWoolsPrompt ()
	{
		foreach (P004Disease item in FragmentWools) {
			item.HidePrompt ();
		}
	}

	public void EnableFragmentWoolsCollider ()
	{
		DisableDiseaseCollider ();
		foreach (P004Disease item in FragmentWools) {
			if(!item.IsCured) {
				item.Collider.enabled = true;
			}
		}
	}

	public bool IsCureDisease (List<P004Disease> diseases )
	{
		// True for an empty list; otherwise it stops at the first uncured patch and returns false.
		bool res = true;
		foreach (P004Disease item in diseases) {
			res = item.IsCured;
			if (!res) {
				break;
			}
		}
		return res;
	}

	public bool IsHealth ()
	{
		return IsCureDisease (Wounds) && IsCureDisease (FragmentWools);
	}

	private void DoHOPath (string hopathObject, float duration, TweenDelegate.TweenCallback callback, SheepState state = SheepState.run)
	{
		GameObject parentGameObject = this.gameObject.transform.parent.gameObject;
		// A new path is ignored while the parent is still tweening, so its callback never fires;
		// for example, a Run requested during Enter is dropped.
		if (!HOTween.IsTweening (parentGameObject.transform)) {
			// Builds a position path from the named HOPath object, orients the parent along it
			// with a linear ease, and calls the callback when it completes.
			TweenParms parms = new TweenParms ().Prop ("position", GameObject.Find (hopathObject).GetComponent<HOPath> ().MakePlugVector3Path ().OrientToPath ()).Ease (EaseType.Linear).OnComplete (callback);
			HOTween.To (parentGameObject.transform, duration, parms);
			// The state defaults to run, and GoAway passes Walk.
			CurrentState = state;
		}
	}

	protected void DisableDiseaseCollider ()
	{
		// Disables the colliders in both lists whether or not each patch is cured.
		foreach (P004Disease item in FragmentWools) {
			item.Collider.enabled = false;
		}

		foreach (P004Disease item in Wounds) {
			item.Collider.enabled = false;
		}
	}
}

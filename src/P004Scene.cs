/*
 * Runs the level as a chain of steps linked by tween callbacks and Invoke, with mState gating the
 * transitions. The sheep enters and keeps running its path until the carrot basket reports a
 * replacement; then it eats and walks over to be shaved. Dragging the grainer over the current
 * wool layer shaves it, and may send the sheep running off, back to its start, and waiting for
 * another carrot. After shaving, the tool bar's scissor and stick clear fragment wools and wounds.
 * When the sheep is healthy it walks away, the cleaner enters, and Update finishes the game once
 * the cleaner reports IsClean.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Path;

public class P004Scene : PBase
{
	public P004Sheep Sheep;
	public P004CarrotBasket CarrotBasket;
	public P004Grainer Grainer;
	public P004ToolBar ToolBar;
	public P004Cleaner Cleaner;
	protected P004GameState mState;
	#region internal mechanics
	/// <summary>
	/// Handlers are attached in SuperAwake, so they are in place before Start sends the sheep in.
	/// </summary>
	protected override void SuperAwake ()
	{
		base.SuperAwake ();
		InitEvent ();
	}
	// Use this for initialization
	void Start ()
	{
		Sheep.Enter (OnSheepDidFinishEnter);
	}
	// Update is called once per frame
	void Update ()
	{	
		if (mState == P004GameState.Cleanning && Cleaner.IsClean) {
			// Setting Finish before the delayed call stops this branch from firing again on later
			// frames.
			mState = P004GameState.Finish;
			Invoke ("OnPreCompleteGame", 0.3f);
		}
	}

	private void InitEvent ()
	{
		CarrotBasket.OnCarrotReplaced += OnFinishCarrotReplaced;
		Grainer.OnTouchBegin += OnGrainerTouchBegin;
		Grainer.OnTouchEnd += OnGrainerTouchEnd;
		Grainer.OnMoving += OnGrainerMoving;
		ToolBar.Scissor.OnTouchBegin += OnScissorTouchBegin;
		ToolBar.Scissor.OnTouchEnd += OnScissorTouchEnd;
		ToolBar.Scissor.OnMoving += OnScissorMoving;
		ToolBar.Stick.OnTouchBegin += OnStickTouchBegin;
		ToolBar.Stick.OnTouchEnd += OnStickTouchEnd;
		ToolBar.Stick.OnMoving += OnStickMoving;
	}
	
	protected override PageNumber GetPageNum ()
	{
		return PageNumber.P004;
	}
	
	protected void OnShaving ()
	{
		Sheep.CurrentState = SheepState.idle;
		mState = P004GameState.Shaving;
		Grainer.Enter ();
	}
	
	protected void OnGoToShave ()
	{
		Sheep.GoToShave (OnShaving);
	}
	
	protected void OnSheepDidFinishRun ()
	{
		
		// This method passes itself back as the run callback, so the sheep loops until
		// OnFinishCarrotReplaced sets CarrotReplaced. The Invoke uses the same 2.5 seconds as the
		// carrot removal.
		if (mState == P004GameState.CarrotReplaced) {
			Sheep.CurrentState = SheepState.Eat;
			CarrotBasket.RemoveCarrot (2.5f, 0f);
			Invoke ("OnGoToShave", 2.5f);
		} else {
			Sheep.Run (OnSheepDidFinishRun);
		}
	}
	
	protected void OnSheepDidFinishEnter ()
	{
		OnSheepDidFinishRun ();
	}

	protected void OnFinishCure ()
	{
		ToolBar.Leave ();
		Sheep.GoAway (OnSheepGoAway);
	}

	protected void OnSheepRunAway ()
	{
		// mState is Shaving at this point, not CarrotReplaced, so the returning sheep loops again
		// until a new carrot is placed in the re-entered basket.
		Sheep.GoBack (OnSheepDidFinishRun);
		CarrotBasket.Enter ();
		Grainer.Leave ();
	}

	protected void OnSheepGoAway ()
	{
		Common.StopSoundEffect ("P002:1018_1");
		mState = P004GameState.Cleanning;
		Cleaner.Enter ();
	}

	protected void OnSheepShaveFinish ()
	{
		ToolBar.Enter ();
		Grainer.Leave ();
	}

	protected void OnFinishCarrotReplaced ()
	{
		Common.PlaySoundEffect ("P004:1004");
		CarrotBasket.Leave ();
		mState = P004GameState.CarrotReplaced;
	}

	protected void OnVictory ()
	{
		CompleteGame (1.5f);
		Sheep.CurrentState = SheepState.victory;
	}

	protected void OnPreCompleteGame ()
	{
		this.Cleaner.enabled = false;
		Sheep.GoToVictory (OnVictory);
	}
	#endregion
	#region event
	protected bool OnGrainerMoving (DragObject sender, Vector2 delta)
	{
		GameObject hitTarget = Sheep.QueryCurrentShavingObject ();
		// Does nothing once QueryCurrentShavingObject returns null, which happens when both wool
		// layers have faded.
		if (hitTarget) {
			if (WJUtils.IsScreenPointHitGameObject (Grainer.TriggerPointInScreen (), hitTarget, false)) {
				Grainer.Prompt.HidePrompt ();
				Grainer.Fx.Emit (0.5f);
				AddWoolInLand ();
				Sheep.CurrentState = SheepState.Shaving;
				// Sheep.Shaving runs on every hit because it is the first operand. It returns true
				// only on the call that finishes a layer, and if layers remain, the 0-or-1 draw
				// gives a one-in-two chance that the sheep runs away.
				if (Sheep.Shaving () && !Sheep.IsShaveFinish() && UnityEngine.Random.Range(0,2) == 0) {
					Common.StopSoundEffect ("P004:1008");
					Invoke ("OnSheepRunAway", sender.EffectDuration);
					// Both ending branches release the drag, send the grainer back, freeze its
					// animation, and start the next step after the sender's EffectDuration.
					sender.RemoveEventFocus ();
					sender.GoBack ();
					Grainer.Animation.timeScale = 0;
					return true;
				} else if (Sheep.IsShaveFinish ()) {
					Common.StopSoundEffect ("P004:1008");
					Invoke ("OnSheepShaveFinish", sender.EffectDuration);
					sender.RemoveEventFocus ();
					sender.GoBack ();
					Grainer.Animation.timeScale = 0;
					return true;
				}
			} else {
				// Particle emission stops while the trigger point is off the wool layer.
				Grainer.Fx.GetComponent<ParticleEmitter> ().emit = false;
			}
		}
		return false;
	}
	
	
	protected bool OnGrainerTouchEnd (DragObject sender)
	{
		Common.StopSoundEffect ("P004:1008");
		Grainer.Animation.timeScale = 0;
		Grainer.Prompt.HidePrompt ();
		return false;
	}
	
	protected bool OnGrainerTouchBegin (DragObject sender)
	{
		Common.PlaySoundEffect ("P004:1007");
		Common.PlaySoundEffect ("P004:1008");
		Grainer.Animation.timeScale = 1f;
		Grainer.Prompt.ShowPrompt (GameObject.Find ("yangmao3_1"), 1f);
		Grainer.StopFloat ();
		return false;
	}

	
	protected bool OnScissorMoving (DragObject sender, Vector2 delta)
	{
		P004Scissor scissor = sender as P004Scissor;
		foreach (P004Disease item in Sheep.FragmentWools) {
			if (WJUtils.IsScreenPointHitGameObject (scissor.TriggerPointInScreen (), item.gameObject, false)) {
				if(!Common.IsPlaySoundEffect ("P004:1012")) {
					Common.PlaySoundEffect ("P004:1012");
				}
				item.HidePrompt ();
				item.AutoWipe (.6f);
				scissor.Play (0.5f);
				// The happy sound restarts only when the sheep is not already happy, so sweeping
				// across several fragments does not retrigger it each frame.
				if(Sheep.CurrentState != SheepState.happy) {
					Common.StopSoundEffect ("P004:1012_1");
					Common.PlaySoundEffect ("P004:1012_1");
				}
				Sheep.CurrentState = SheepState.happy;
			}
		}
		// IsCureDisease is true when every fragment wool is cured, and also for an empty list.
		if (Sheep.IsCureDisease (Sheep.FragmentWools)) {
			scissor.IsCompleted = true;
			scissor.GoBack (0.4f, 0.5f);
			scissor.Put (0.9f);
			// FinishCure runs only after both lists are cured, so whichever tool finishes last
			// ends the cure.
			if (Sheep.IsHealth ()) {
				FinishCure ();
			}
			return true;
		} else {
			return false;
		}
	}
	
	protected bool OnScissorTouchBegin (DragObject sender)
	{
		P004Scissor scissor = sender as P004Scissor;
		Common.PlaySoundEffect ("P004:1011");
		// Disables all disease colliders and then enables only the uncured fragment wools, so only
		// this tool's targets have active colliders.
		Sheep.EnableFragmentWoolsCollider ();
		Sheep.ShowFragmentWoolsPrompt ();
		scissor.Take ();
		return false;
	}
	
	protected bool OnScissorTouchEnd (DragObject sender)
	{
		P004Scissor scissor = sender as P004Scissor;
		Sheep.HideFragmentWoolsPrompt ();
		scissor.Put (sender.EffectDuration);
		return false;
	}

	protected bool OnStickMoving (DragObject sender, Vector2 delta)
	{
		P004Stick stick = sender as P004Stick;
		foreach (P004Disease item in Sheep.Wounds) {
			if (WJUtils.IsScreenPointHitGameObject (stick.TriggerPointInScreen (), item.gameObject, false)) {
				if(!Common.IsPlaySoundEffect ("P004:1013")) {
					Common.PlaySoundEffect ("P004:1013");
				}
				item.HidePrompt ();
				item.Wipe ();
				// The sheep turns unhappy whenever the stick wipes a wound, while the scissor
				// makes it happy.
				Sheep.CurrentState = SheepState.unhappy;
			}
		}
		if (Sheep.IsCureDisease (Sheep.Wounds)) {
			stick.enabled=false;
			stick.IsCompleted = true;
			stick.GoBack (0.6f, 0f);
			if (Sheep.IsHealth ()) {
				FinishCure ();
			}
			return true;
		} else {
			return false;
		}
	}
	
	protected bool OnStickTouchBegin (DragObject sender)
	{
		Common.PlaySoundEffect ("P004:1011");
		Sheep.EnableWoundsCollider ();
		Sheep.ShowWoundsPrompt ();
		return false;
	}
	
	protected bool OnStickTouchEnd (DragObject sender)
	{
		Sheep.HideWoundsPrompt ();
		return false;
	}
	#endregion

	#region helper
	protected void AddWoolInLand ()
	{
		// Range(0,10) yields 0 to 9 and only 5 to 9 pass, so a piece spawns on about half of the
		// shaving moves.
		if (Random.Range (0,10) >= 5) {
			// The integer Range(1,5) yields 1 to 4, choosing one of four prefab names.
			Object prefab = Resources.Load ("Entity/Prefab/yangmao" + Random.Range (1, 5));
			GameObject instance = Instantiate (prefab) as GameObject;
			// P004Cleaner collects objects by the name "wool" among its parent's children.
			instance.name = "wool";
			Vector3 pos = Sheep.transform.parent.localPosition;
			Transform instanceTransform = instance.transform;
			instanceTransform.parent = Sheep.transform.parent.parent.transform;
			float value = Random.Range (7f, 9f);
			instanceTransform.localScale = new Vector3 (value, value, value);
			instance.layer = instanceTransform.parent.gameObject.layer;
			instanceTransform.localRotation = new Quaternion (-0.2617994f, 0, 0, 1);
			Vector3 randomPos = Vector3.zero;
			// A random angle and a radius from 0 to 2 place the piece on a disc in the x-z plane
			// around the sheep's parent position; for example, angle π/2 and radius 1 give an
			// offset of (0, 0, 1).
			value = UnityEngine.Random.Range (0, 2 * Mathf.PI);
			randomPos.x = Mathf.Cos (value);
			randomPos.z = Mathf.Sin (value);
			instanceTransform.localPosition = pos + randomPos * UnityEngine.Random.Range (0f, 2f);
			instance.renderer.material.color = new Color (1, 1, 1, 0);
			TweenParms colorAlpha = new TweenParms ().Prop ("color", new Color (1, 1, 1, 1)).Ease (EaseType.Linear);
			HOTween.To (instance.renderer.material, 0.4f, colorAlpha);
			pos = instanceTransform.localPosition;
			pos.y -= 0.15f;
			TweenParms localPositionParms = new TweenParms ().Prop ("localPosition", pos).Ease (EaseType.Linear);
			HOTween.To (instance.transform, 0.2f, localPositionParms);
			// The tween target is 0.15 below the random spot, and the object is then placed 0.6
			// above that target, which is 0.45 above the spot.
			pos.y += 0.6f;
			instanceTransform.localPosition = pos;
			if (!Common.IsPlaySoundEffect ("P004:1009")) {
				Common.PlaySoundEffect ("P004:1009");
			}
		}
	}

	protected void FinishCure ()
	{
		Sheep.CurrentState = SheepState.happy;
		// Leaves 1.3 seconds before the tool bar leaves and the sheep walks away.
		Invoke ("OnFinishCure", 1.3f);
	}
	#endregion
}

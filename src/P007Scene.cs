/*
 * Runs a farm page with up to three chores in a row: clearing dead grass and rubbish into a
 * trashcan, moving earth into holes with a shovel, and spraying worms with insecticide. SuperAwake
 * attaches components to named scene objects, picks by chance which chores run and hides the rest.
 * Start registers worms and schedules StartCleanLand. Each stage starts the next one when it
 * finishes: CleanRubbish calls StartEarthWork, filling the last hole invokes StartUseInsecticide,
 * and the last worm death calls CompleteGame(2). Shovel drags branch on Shovel.State, which the
 * tween callbacks in OnShovelMoving advance.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class P007Scene : PBase
{
	public P002Trashcan Trashcan;
	public P007Shovel Shovel;
	public P007Insecticide Insecticide;

	/// <summary>
	/// Holes found by name. An entry is removed once it is filled, and the list reaching zero ends
	/// the earth work.
	/// </summary>
	public List<GameObject> SoilHoles = new List<GameObject>();
	/// <summary>
	/// Earth piles. Each scoop uses Soils[0] and then removes it.
	/// </summary>
	public List<GameObject> Soils = new List<GameObject>();

	/// <summary>
	/// Filled with one prompt for each hole found, so it starts parallel to SoilHoles. The loops
	/// index it by SoilHoles.Count, so only its first entries are used after holes are removed.
	/// </summary>
	protected List<ArrowsPromptObject> mSoilHolePrompts = new List<ArrowsPromptObject>();
	protected List<P007Worm> mWorms = new List<P007Worm>();
	protected FingerPromptObject mFingerPrompt;
	protected ArrowsPromptObject mArrowsPrompt;
	/// <summary>
	/// Holds the looping pulse hint from StartCleanLand until PullUpPlant replaces it with its
	/// squash sequence, so a later Kill stops whichever sequence was stored last.
	/// </summary>
	protected Sequence mHintSequence;
	protected ArrowsPromptObject mSoilPrompt;
	protected bool mNeedClearRubbish;
	protected bool mNeedKillWorm;
	protected bool mNeedHole;
	
	protected override void SuperAwake ()
	{
		base.SuperAwake ();

		InitTrashcan ();
		InitShovel ();
		InitSoilHoles ();
		InitSoils ();				

		// Each chore is always on the first time the page runs. Afterwards Random.Range(0, 100)
		// gives 0..99, and <= 50 accepts 51 of those values, which is about a 51% chance.
		mNeedClearRubbish = CanDoByRandom ();
		mNeedHole = CanDoByRandom ();
		mNeedKillWorm = CanDoByRandom ();
		// Makes sure at least one chore runs, falling back to the worms.
		if (!mNeedKillWorm && !mNeedHole && !mNeedClearRubbish) {
			mNeedKillWorm = true;
		}
		// Deactivates the scene groups of chores that won't run.
		if (!mNeedKillWorm) {
			HideUseInsecticide ();
		}
		if (!mNeedClearRubbish) {
			HideCleanLand ();
		}
		if (!mNeedHole) {
			HideEarthWork ();
		}
	}
	
	protected void InitTrashcan ()
	{
		Trashcan = GameObject.Find ("sc_bucket_002").AddComponent<P002Trashcan> ();
	}

	protected void InitShovel ()
	{
		Shovel = GameObject.Find ("sc_shovel_1").AddComponent<P007Shovel> ();
		// While held, the shovel lifts by 0.1 on y, with no rotation or scale effect.
		DragObject dragObj = Shovel.gameObject.AddComponent<DragObject> ();
		dragObj.TouchEffectPositionBy = new Vector3 (0, 0.1f, 0);
		dragObj.TouchEffectRotationBy = Vector3.zero;
		dragObj.TouchEffectScaleBy = Vector3.zero;
		dragObj.OnTouchBegin += OnShovelTouchBegin;
		dragObj.OnTouchEnd += OnShovelTouchEnd;
		dragObj.OnMoving += OnShovelMoving;
		// When a shovel animation finishes and the shovel isn't being held, it returns to its
		// start position.
		Shovel.OnAnimationCompletedWithName += OnCompletedShovelAnimation;
	}

	protected void InitSoilHoles ()
	{
		// Looks up hole_00 to hole_04. Missing names are skipped, and a prompt is added only for a
		// found hole.
		for (int i = 0; i < 5; ++i) {
			GameObject soil = GameObject.Find ("sc_p007_hole_0" + i);
			if (soil != null) {
				SoilHoles.Add (soil);
				mSoilHolePrompts.Add (new ArrowsPromptObject ());
			}
		}
	}

	protected void InitSoils ()
	{
		for (int i = 0; i < 5; ++i) {
			GameObject soil = GameObject.Find ("sc_field_earth_0" + i);
			if (soil != null) {
				Soils.Add (soil);
			}	
		}
		// A single prompt for the earth pile, shared by the shovel handlers.
		mSoilPrompt = new ArrowsPromptObject ();
	}

	void Start ()
	{
		// Looks up worm0 to worm9 only when the worm chore runs. Otherwise mWorms stays empty and
		// IsAllWormsDeath returns true.
		if (mNeedKillWorm) {
			for (int i = 0; i < 10; ++i) {
				GameObject worm = GameObject.Find ("worm" + i);
				if (worm != null) {		
					worm.AddComponent<P007Worm> ().OnTriggerDeath += OnTriggerDeath;
					mWorms.Add (worm.GetComponent<P007Worm> ());
				}
			}
		}
		Invoke ("StartCleanLand", 0.5f);
	}
	
	protected override PageNumber GetPageNum ()
	{	
		return PageNumber.P007;
	}
	
	protected void OnCompletedShovelAnimation (string name)
	{
		// IsUsed is true between OnShovelTouchBegin and OnShovelTouchEnd.
		if (!Shovel.IsUsed) {
			Shovel.GetComponent<DragObject> ().GoBack (true);
		}
	}

	protected bool OnShovelTouchBegin (DragObject sender)
	{
		Common.PlaySoundEffect ("P007:1007");
		Shovel.StopFloat ();
		// In None or PlacedOver the shovel is empty, so the prompt points at the earth. In any
		// other state it points at every remaining hole.
		if (Shovel.State == P007ShovelState.PlacedOver || Shovel.State == P007ShovelState.None) {
			mSoilPrompt.ShowPrompt (GameObject.Find ("earth"), 1);
		} else {
			for (int i = 0; i < SoilHoles.Count; ++i) {
				mSoilHolePrompts [i].ShowPrompt (SoilHoles [i].gameObject, 1);
			}
		}
		Shovel.IsUsed = true;
		return false;
	}

	protected bool OnShovelTouchEnd (DragObject sender)
	{
		mSoilPrompt.HidePrompt ();
		sender.DisableFollow (true);
		for (int i = 0; i < mSoilHolePrompts.Count; ++i) {
			mSoilHolePrompts [i].HidePrompt ();
		}
		Shovel.IsUsed = false;
		sender.RemoveEventFocus ();
		
		if (Shovel.State == P007ShovelState.ReadyPlaced ||
		    Shovel.State == P007ShovelState.Placed ||
		    Shovel.State == P007ShovelState.None ||
		    Shovel.State == P007ShovelState.Take) {
			return true;
		}
		return false;
	}

	protected bool OnShovelMoving (DragObject sender, Vector2 delta)
	{
		// Scoop phase: the shovel is empty and is dragged toward the earth pile.
		if (Shovel.State == P007ShovelState.PlacedOver ||
		    Shovel.State == P007ShovelState.None) {
			if (!sender.IsFollowing () && Shovel.State == P007ShovelState.PlacedOver) {
				sender.EnableFollow (0.2f, 0.2f);
			}
			GameObject earth = GameObject.Find ("earth");
			// Measures the distance in screen pixels between the earth and the shovel's trigger
			// point. A scoop starts within 60 px, but only while earth piles remain.
			Vector3 dis = Camera.main.WorldToScreenPoint (earth.transform.position) - Camera.main.WorldToScreenPoint (Shovel.TriggerPoint.transform.position);
			if (dis.magnitude < 60 && Soils.Count > 0) {
				sender.DisableFollow (false);
				Common.PlaySoundEffect ("P007:1008");
				TweenParms parms = new TweenParms ();
				// Snaps the shovel to the earth plus (0, 0.2, -0.3) in 0.15 s. The callback sets
				// Take, then shrinks Soils[0] to 0.01 over 0.15 s after a 0.5 s delay, and finally
				// destroys that pile and prompts the holes.
				parms.Prop ("position", earth.transform.position + new Vector3 (0, 0.2f, -0.3f));
				parms.OnComplete (delegate() {
					Shovel.State = P007ShovelState.Take;
					parms = new TweenParms ();
					parms.Prop ("localScale", Vector3.one * 0.01f);
					parms.Delay (0.5f);
					parms.OnComplete (delegate() {
						GameObject.Destroy (Soils [0]);
						Soils.RemoveAt (0);
						for (int i = 0; i < SoilHoles.Count; ++i) {
							mSoilHolePrompts [i].ShowPrompt (SoilHoles [i].gameObject, 1);
						}
					});
					// Soils[0] is read when the outer tween completes, which is the same pile the
					// inner callback later destroys.
					HOTween.To (Soils [0].transform, 0.15f, parms);
				});
				HOTween.To (Shovel.gameObject.transform, 0.15f, parms);
				// ReadyTake is set at once. It matches neither branch, so further moves during the
				// snap fall through to the final return.
				Shovel.State = P007ShovelState.ReadyTake;
				mSoilPrompt.HidePrompt ();
				// Shifts the follow offset by the shovel's current position minus the snap target,
				// so following picks up from where the snap moved the shovel.
				sender.IncrementFollowOffset (-(earth.transform.position + new Vector3 (0, 0.2f, -0.3f)) + Shovel.gameObject.transform.position);
			} else {
				return false;
			}
		} else if (Shovel.State == P007ShovelState.TakeOver) {
			if (!sender.IsFollowing ()) {
				sender.EnableFollow (0.2f, 0.2f);
			}
			for (int i = 0; i < SoilHoles.Count; ++i) {
				GameObject holeSoil = SoilHoles [i];
				Vector3 dis = Camera.main.WorldToScreenPoint (holeSoil.transform.position) - Camera.main.WorldToScreenPoint (Shovel.TriggerPoint.transform.position);
				if (dis.magnitude < 60) {
					Common.PlaySoundEffect ("P007:1009");
					sender.DisableFollow (false);
					// Filling the last hole drops the event focus at once, so no further drags
					// start.
					if (SoilHoles.Count == 1) {
						sender.RemoveEventFocus ();
					}
					TweenParms parms = new TweenParms ();
					// Snaps the shovel above the hole at (0, 0.9, -0.1). On completion the shovel
					// records the hole and becomes Placed, then the hole shrinks over 1.2 s.
					parms.Prop ("position", holeSoil.transform.position + new Vector3 (0, 0.9f, -0.1f));
					parms.OnComplete (delegate() {
						Shovel.Hole = holeSoil;
						Shovel.State = P007ShovelState.Placed;
						parms = new TweenParms ();
						for (int j = 0; j < mSoilHolePrompts.Count; ++j) {
							mSoilHolePrompts [j].HidePrompt ();
						}
						parms.Prop ("localScale", Vector3.one * 0.01f);
						parms.OnComplete (delegate() {
							// The object is destroyed 2 s later, but it leaves SoilHoles right
							// away. The lambda captures i, which still holds the matched index
							// because the method returns right after.
							GameObject.Destroy (holeSoil, 2f);
							SoilHoles.RemoveAt (i);
							// With no holes left the shovel leaves and insecticide starts 1 s
							// later. Otherwise, if the shovel is still held, the earth prompt
							// comes back for the next scoop.
							if (SoilHoles.Count == 0) {
								Shovel.Leave ();
								Invoke ("StartUseInsecticide", 1f);
							} else {
								if (Shovel.IsUsed) {
									mSoilPrompt.ShowPrompt (GameObject.Find ("earth"), 1);
								}
							}
						});
						HOTween.To (holeSoil.transform, 1.2f, parms);
					});
					HOTween.To (Shovel.gameObject.transform, 0.15f, parms);
					// ReadyPlaced blocks another fill branch until the snap tween finishes.
					Shovel.State = P007ShovelState.ReadyPlaced;
					mSoilPrompt.HidePrompt ();
					sender.IncrementFollowOffset (-holeSoil.transform.position - new Vector3 (0, 0.9f, -0.1f) + Shovel.gameObject.transform.position);
					return true;
				}
			}
			return false;
		}
		return true;
	}

	#region Clean land

	
	protected bool OnRubbishTouchBegin (DragObject sender)
	{
		Common.PlaySoundEffect ("P007:1002");
		// The first grab ends the hint. deadgrass_03 gets its scale reset because the pulse may
		// have stopped partway.
		mFingerPrompt.HidePrompt ();
		mHintSequence.Kill ();
		if (GameObject.Find ("sc_p007_deadgrass_03") != null) {
			GameObject.Find ("sc_p007_deadgrass_03").transform.localScale = Vector3.one;
		}
		mArrowsPrompt.ShowPrompt (Trashcan.TriggerPoint, 1);
		// The rubbish is made kinematic and frozen while dragged, and the trashcan lid opens.
		DisableRigidbody (sender.gameObject);
		Trashcan.State = P002TrashcanState.open;
		return false;
	}
	
	protected bool OnRubbishTouchEnd (DragObject sender)
	{
		mArrowsPrompt.HidePrompt ();
		// Physics is turned back on so dropped rubbish falls. This relies on AsRubbish having
		// added a Rigidbody.
		EnableRigidbody (sender.gameObject);
		Trashcan.State = P002TrashcanState.close;
		return true;
	}

	protected bool OnRubbishMoving (DragObject sender, Vector2 delta)
	{
		// Compares screen positions in 2D. Within 120 px the rubbish is pulled into the trashcan.
		Vector2 rubbishPos = Camera.main.WorldToScreenPoint (sender.gameObject.transform.position);
		Vector2 pointPos = Camera.main.WorldToScreenPoint (Trashcan.TriggerPoint.transform.position);
		Vector2 dis = rubbishPos - pointPos;
		if (dis.magnitude < 120) {
			Common.PlaySoundEffect ("P007:1003");
			mArrowsPrompt.HidePrompt ();
			GameObject go = sender.gameObject;
			DisableRigidbody (go);
			// Removing the DragObject keeps the item from being grabbed again during the tween.
			GameObject.Destroy (sender.GetComponent<DragObject> ());
			TweenParms parms = new TweenParms ();
			parms.Prop ("position", Trashcan.TriggerPoint.transform.position);
			// Dead grass also shrinks to half size as it flies in.
			if (sender.gameObject.name.StartsWith ("sc_p007_deadgrass_0")) {
				parms.Prop ("localScale", Vector3.one * 0.5f);
			}
			parms.OnComplete (delegate() {
				EnableRigidbody (go);
				GameObject.Destroy (go, 0.5f);
				// CleanRubbish runs at 0.6 s, after the 0.5 s delayed Destroy, so GameObject.Find
				// no longer sees this item.
				Invoke ("CleanRubbish", 0.6f);
				Trashcan.State = P002TrashcanState.close;
			});
			HOTween.To (go.transform, 0.3f, parms);
			return true;
		}
		return false;
	}

	#endregion

	#region Clean deaigrass

	/// <summary>
	/// The plant is pulled up either on release or on its first move (see OnPlantPullUpMoving), so
	/// a drag never moves it.
	/// </summary>
	protected bool OnPlantPullUpTouchEnd (DragObject sender)
	{
		mFingerPrompt.HidePrompt ();
		mHintSequence.Kill ();
		sender.RemoveEventFocus ();
		PullUpPlant (sender.gameObject);
		Common.PlaySoundEffect ("P007:1004");
		return true;
	}

	protected bool OnPlantPullUpMoving (DragObject sender, Vector2 delta)
	{
		OnPlantPullUpTouchEnd (sender);
		return true;
	}

	#endregion

	#region Use insecticide

	protected void OnTriggerDeath (P007Worm sender)
	{
		// Stopping first restarts the death sound for each worm.
		Common.StopSoundEffect ("P007:1014");
		Common.PlaySoundEffect ("P007:1014");
		if (IsAllWormsDeath ()) {
			// Random.Range with ints excludes the max, so 0 or 1 picks one of two voice lines.
			if (Random.Range (0, 2) == 0) {
				Common.PlaySoundEffect ("P007:1015");
			} else {
				Common.PlaySoundEffect ("P007:1016");
			}
			Insecticide.StopEffect ();
			Insecticide.Leave ();
			CompleteGame (2);
		}
	}

	protected bool OnInsecticideTouchBegin (DragObject sender)
	{
		Common.PlaySoundEffect ("P007:1011");
		Insecticide.PlayEffect ();
		return false;
	}

	protected bool OnInsecticideTouchEnd (DragObject sender)
	{
		Insecticide.StopEffect ();
		// Releasing clears the harmful flag on every worm, so worms are hurt only while spraying.
		for (int i = 0; i < mWorms.Count; i++) {
			mWorms [i].SetIsHarmful (false);
		}
		if (IsAllWormsDeath ()) {
			Insecticide.RemoveEventFocus ();
		}
		return false;
	}

	protected bool OnInsecticideMoving (DragObject sender, Vector2 delta)
	{
		// On each move all worms are cleared, then only living worms within 90 px of the nozzle's
		// screen point are marked harmful again.
		for (int i = 0; i < mWorms.Count; i++) {
			mWorms [i].SetIsHarmful (false);
			Vector3 disPos = Camera.main.WorldToScreenPoint (mWorms [i].gameObject.transform.position);
			if ((disPos - Insecticide.TriggerPointInScreen ()).magnitude < 90 && !mWorms [i].IsDeath ()) {
				if (!Common.IsPlaySoundEffect ("P007:1013")) {
					Common.PlaySoundEffect ("P007:1013");
				}
				mWorms [i].SetIsHarmful (true);
			}
		}
		if (IsAllWormsDeath ()) {
			Insecticide.RemoveEventFocus ();
		}
		return false;
	}

	#endregion




	protected void StartCleanLand ()
	{		
		// The chain skips any disabled chore, ending with CompleteGame(1) if none applies.
		if (mNeedClearRubbish) {
			GameObject rubbish = GameObject.Find ("sc_p007_deadgrass_03");
			mFingerPrompt = new FingerPromptObject ();
			mArrowsPrompt = new ArrowsPromptObject ();
			// The finger hint runs from deadgrass_03 to the trashcan, while that plant pulses
			// between scale 1.1 and 1.
			mFingerPrompt.ShowPromptObjectToObject (rubbish, Trashcan.TriggerPoint, new Vector3 (0.1f, -0.1f), Vector3.zero);
			mHintSequence = new Sequence ();
			mHintSequence.Append (HOTween.To (rubbish.transform, 0.5f, new TweenParms ().Prop ("localScale", Vector3.one * 1.1f)));
			mHintSequence.Append (HOTween.To (rubbish.transform, 1.0f, new TweenParms ().Prop ("localScale", Vector3.one * 1f)));
			// loops = -1 repeats the pulse until a touch handler calls Kill.
			mHintSequence.loops = -1;
			mHintSequence.PlayForward ();
			// Dead grass 00 to 09 first becomes pullable with no touch effect. PullUpPlant later
			// turns it into rubbish.
			for (int i = 0; i < 10; ++i) {
				rubbish = GameObject.Find ("sc_p007_deadgrass_0" + i);
				if (rubbish != null) {
					rubbish.AddComponent<GameObjectShadow> ();
					DragObject dragObj = rubbish.AddComponent<DragObject> ();
					dragObj.OnTouchEnd += OnPlantPullUpTouchEnd;
					dragObj.OnMoving += OnPlantPullUpMoving;
					dragObj.NoTouchEffect = true;
				}
			}
			// Rubbish items 0 to 9 can be dragged into the trashcan right away.
			for (int i = 0; i < 10; ++i) {
				GameObject go = GameObject.Find ("sc_p002_rubbish_" + i);
				if (go != null) {
					go.AddComponent<GameObjectShadow> ();
					AsRubbish (go);
				}
			}
		} else if (mNeedHole) {
			StartEarthWork ();
		} else if (mNeedKillWorm) {
			StartUseInsecticide ();
		} else {
			CompleteGame (1);
		}
	}

	protected void HideCleanLand ()
	{
		GameObject rubbish = GameObject.Find ("rubbish");
		rubbish.SetActive (false);
	}

	#region Earth work
	

	
	protected void StartEarthWork ()
	{
		if (mNeedHole) {
			// Removes the object named WaitForRemoveCollider before the shovel enters.
			GameObject.Destroy (GameObject.Find ("WaitForRemoveCollider"));
			Shovel.Enter ();
		} else if (mNeedKillWorm) {
			StartUseInsecticide ();
		} else {
			CompleteGame (1);
		}
	}

	protected void HideEarthWork ()
	{
		GameObject go = GameObject.Find ("earth");
		go.SetActive (false);
		go = GameObject.Find ("hole");
		go.SetActive (false);
	}

	#endregion
	
	protected void StartUseInsecticide ()
	{
		if (mNeedKillWorm) {
			Insecticide.Enter ();
			// Subscribes the insecticide handlers only when spraying begins.
			Insecticide.OnMoving += OnInsecticideMoving;
			Insecticide.OnTouchBegin += OnInsecticideTouchBegin;
			Insecticide.OnTouchEnd += OnInsecticideTouchEnd;
		} else {
			CompleteGame (1);
		}
	}

	protected void HideUseInsecticide ()
	{
		GameObject go = GameObject.Find ("worm");
		go.SetActive (false);
	}

	protected void PullUpPlant (GameObject go)
	{
		// Dropping the pull-up drag keeps a second move or release from pulling the plant twice.
		if (go.GetComponent<DragObject> () != null) {
			GameObject.Destroy (go.GetComponent<DragObject> ());
		}
		mHintSequence = new Sequence ();
		Transform t = go.transform;
		// Squashes y to 0.8 over 0.2 s and back over 0.1 s. After a 0.3 s delay the plant rises
		// 0.9 and tilts 50 degrees in 0.15 s, then becomes rubbish.
		mHintSequence.Append (HOTween.To (t, 0.2f, new TweenParms ().Prop ("localScale", new Vector3 (1f, 0.8f, 1f))));
		mHintSequence.Append (HOTween.To (t, 0.1f, new TweenParms ().Prop ("localScale", new Vector3 (1f, 1f, 1f))));
		mHintSequence.loops = 1;
		mHintSequence.PlayForward ();
		TweenParms parms = new TweenParms ();
		parms.Prop ("localPosition", t.localPosition + new Vector3 (0f, 0.9f, 0f));
		parms.Prop ("localRotation", Quaternion.Euler (new Vector3 (0, 0, 50)));
		parms.Ease (EaseType.Linear);
		parms.OnComplete (delegate() {
			AsRubbish (go);
		});
		parms.Delay (0.3f);
		HOTween.To (t, 0.15f, parms);
	}

	protected void AsRubbish (GameObject go)
	{
		// Replaces any existing DragObject and Rigidbody so every item gets the same fresh setup,
		// whether it comes from StartCleanLand or PullUpPlant.
		if (go.GetComponent<DragObject> () != null) {
			GameObject.Destroy (go.GetComponent<DragObject> ());
		}
		DragObject dragObj = go.AddComponent<DragObject> ();
		dragObj.OnTouchBegin += OnRubbishTouchBegin;
		dragObj.OnTouchEnd += OnRubbishTouchEnd;
		dragObj.OnMoving += OnRubbishMoving;
		dragObj.TouchEffectPositionBy = new Vector3 (0, 0.1f, 0);
		dragObj.TouchEffectScaleBy = Vector3.zero;
		dragObj.TouchEffectRotationBy = Vector3.zero;
		if (go.GetComponent<Rigidbody> () != null) {
			GameObject.Destroy (go.GetComponent<Rigidbody> ());
		}
		// Gravity is on and only X/Y rotation is frozen, the same settings EnableRigidbody
		// restores after a drag.
		Rigidbody rigidbody = go.AddComponent<Rigidbody> ();
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX |
								RigidbodyConstraints.FreezeRotationY;
		rigidbody.useGravity = true;
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
	}
	
	protected void CleanRubbish ()
	{
		// Completion requires that none of the 20 rubbish or dead grass names can still be found.
		bool complete = true;
		for (int i = 0; i < 10; ++i) {
			GameObject rubbish = GameObject.Find ("sc_p002_rubbish_" + i);
			if (rubbish != null) {
				complete = false;
				break;
			}
		}
		for (int i = 0; i < 10; ++i) {
			GameObject rubbish = GameObject.Find ("sc_p007_deadgrass_0" + i);
			if (rubbish != null) {
				complete = false;
				break;
			}
		}
		if (complete) {
			StartEarthWork ();	
		}
	}

	protected void DisableRigidbody (GameObject go)
	{
		Rigidbody rigd = go.GetComponent<Rigidbody> ();
		// Freezes all axes and makes the body kinematic so the drag alone sets its position.
		rigd.constraints = RigidbodyConstraints.FreezePositionX |
			RigidbodyConstraints.FreezePositionY |
			RigidbodyConstraints.FreezePositionZ |
			RigidbodyConstraints.FreezeRotationX |
			RigidbodyConstraints.FreezeRotationY|
			RigidbodyConstraints.FreezeRotationZ;
		rigd.isKinematic = true;
		rigd.interpolation = RigidbodyInterpolation.None;
		rigd.collisionDetectionMode = CollisionDetectionMode.Discrete;
	}

	protected void EnableRigidbody (GameObject go)
	{
		Rigidbody rigd = go.GetComponent<Rigidbody> ();
		rigd.constraints = RigidbodyConstraints.FreezeRotationX |
			RigidbodyConstraints.FreezeRotationY;
		rigd.isKinematic = false;
		rigd.interpolation = RigidbodyInterpolation.Interpolate;
		rigd.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
	}

	protected bool IsAllWormsDeath ()
	{
		// Combines every worm's state with AND. An empty list gives true.
		bool result = true;
		for (int i = 0; i < mWorms.Count; i++) {
			result &= mWorms [i].IsDeath ();
		}
		return result;
	}

	protected bool CanDoByRandom ()
	{
		// The flag defaults to false when no value is stored, so every chore runs on the first
		// visit.
		bool isRun = (bool)Singleton<UserData>.Instance.GetValue ("IsP007Runned", false);	
		if (isRun) {
			if (Random.Range (0, 100) <= 50) {
				return true;
			} else {
				return false;
			}
		} else {
			return true;
		}
	}


}

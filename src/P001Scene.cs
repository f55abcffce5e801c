/*
 * Runs the pig-care scene by routing drag events from four toolbar tools and the hangtag to the
 * pig's ailments, and ends the game once all are treated. Each tool's TouchBegin records the
 * active tool on the pig. Its Moving handler hit-tests the tool's trigger point against wounds,
 * smudges or the fever and applies the treatment. Its TouchEnd calls Pig.DisableColliderAndPrompt.
 * Update polls Pig.IsAllCured; the first time it is true, the toolbar leaves and the hangtag drops
 * in, and landing the hangtag on the pig plays the chop effects and calls CompleteGame(2).
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class P001Scene : PBase
{
    public P001ToolBar ToolBar;
    public P001Hand Hand;
    public P001Pig Pig;
    public P001Hangtag Hangtag;
    public GameObject ChopAni;

    public GameObject ChopFx2;

    /// <summary>
    /// Latches the all-cured check so the ending in Update starts only once.
    /// </summary>
    protected bool mIsAllCured = false;

    #region MonoBehaviour Methods

    protected override void SuperAwake()
    {
        base.SuperAwake();
        InitToolbar();
    }

    void Update()
    {
        if (!mIsAllCured && Pig.IsAllCured())
        {
            mIsAllCured = true;
            // This zero-length tween to the pig's current position works as a 0.5 s timer that
            // then calls OnCompletedGame.
            TweenParms param = new TweenParms();
            param.Delay(0.5f).Prop("position", Pig.transform.position).OnComplete(OnCompletedGame);
            HOTween.To(Pig.transform, 0, param);
        }
    }

    #endregion

    /// <summary>
    /// Handlers are attached with +=, so running this twice would fire each one twice per event.
    /// </summary>
    protected void InitToolbar()
    {
        ToolBar.Tweezers.OnTouchBegin += OnToolTweezersTouchBegin;
        ToolBar.Tweezers.OnTouchEnd += OnToolTweezersTouchEnd;
        ToolBar.Tweezers.OnMoving += OnToolTweezersMoving;

        ToolBar.Shampoo.OnTouchBegin += OnToolShampooTouchBegin;
        ToolBar.Shampoo.OnTouchEnd += OnToolShampooTouchEnd;
        ToolBar.Shampoo.OnMoving += OnToolShampooMoving;

        ToolBar.Spray.OnTouchBegin += OnToolSprayTouchBegin;
        ToolBar.Spray.OnTouchEnd += OnToolSprayTouchEnd;
        ToolBar.Spray.OnMoving += OnToolSprayMoving;

        ToolBar.Syringe.OnTouchBegin += OnToolSyringeTouchBegin;
        ToolBar.Syringe.OnTouchEnd += OnToolSyringeTouchEnd;
        ToolBar.Syringe.OnMoving += OnToolSyringeMoving;

        Hangtag.OnTouchBegin += OnToolHangtagTouchBegin;
        Hangtag.OnTouchEnd += OnToolHangtagTouchEnd;
        Hangtag.OnMoving += OnToolHangtagMoving;
    }

    #region Events

    /// <summary>
    /// Every TouchBegin handler returns false and only sets Pig.CurrentItemType, before any Moving
    /// events for that drag.
    /// </summary>
    protected bool OnToolTweezersTouchBegin(DragObject sender)
    {
        Pig.CurrentItemType = P001ItemType.P001ItemTypeTweezers;
        return false;
    }

    protected bool OnToolTweezersMoving(DragObject sender, Vector2 delta)
    {
        P001Tweezers tweezers = sender as P001Tweezers;
        // The tweezers work in two phases. Empty tweezers look for an uncleared dreg under their
        // tip. Loaded tweezers (TargetWound set) must be dragged onto the hand to deposit the
        // dreg.
        if (tweezers.TargetWound == null)
        {
            foreach (P001Wound wound in Pig.Wounds)
            {
                if (!wound.IsClearDreg() && wound.IsHitDreg(tweezers.TriggerPointInScreen()))
                {
                    Common.StopSoundEffect("P001:1005");
                    Common.PlaySoundEffect("P001:1005");

                    // Hiding the dreg marks the wound as cleared at once. Setting Type swaps the
                    // tweezers icon to show the carried dreg.
                    wound.SetIsClearDreg(true);
                    tweezers.Type = wound.Type;
                    tweezers.TargetWound = wound;
                    wound.HideDregPrompt();
                    Hand.EnterHand();
                    Pig.CurrentState = PigState.PigStatePain;

                    Common.StopSoundEffect("P001:1009");
                    Common.PlaySoundEffect("P001:1009");

                    wound.ShowParticleEffect("done-little");

                    // Only one dreg is picked per move event.
                    break;
                }
            }
        }
        else if (WJUtils.IsScreenPointHitGameObject(tweezers.TriggerPointInScreen(), Hand.gameObject, UICamera.mainCamera))
        {
            Common.StopSoundEffect("P001:1006");
            Common.PlaySoundEffect("P001:1006");

            // The hand shows "pig_stone" for stone dregs and "pig_wood" for every other type.
            Hand.LeaveHand(tweezers.Type == P001TweezersType.P001TweezersTypeStone ? "pig_stone" : "pig_wood");
            tweezers.Type = P001TweezersType.P001TweezersTypeNormal;
            tweezers.TargetWound = null;

            // When the pig reports the tweezers task cured, the tool is marked complete, disabled
            // and sent back.
            if (Pig.IsCured(P001ItemType.P001ItemTypeTweezers))
            {
                tweezers.IsCompleted = true;
                tweezers.enabled = false;
                tweezers.GoBack(0.3f, 0.3f, true);
            }
        }
        return false;
    }

    protected bool OnToolTweezersTouchEnd(DragObject sender)
    {
        P001Tweezers tweezers = sender as P001Tweezers;
        // Releasing while still carrying a dreg puts it back. SetIsClearDreg(false) re-shows the
        // dreg with a grow tween, and the hand retracts empty.
        if (tweezers.TargetWound != null)
        {
            tweezers.Type = P001TweezersType.P001TweezersTypeNormal;
            tweezers.TargetWound.SetIsClearDreg(false);
            tweezers.TargetWound = null;
            Hand.LeaveHand(null);
        }

        Pig.DisableColliderAndPrompt();

        return false;
    }

    protected bool OnToolShampooTouchBegin(DragObject sender)
    {
        Pig.CurrentItemType = P001ItemType.P001ItemTypeShampoo;
        return false;
    }

    protected bool OnToolShampooMoving(DragObject sender, Vector2 delta)
    {
        P001ToolItem tool = sender as P001ToolItem;
        // Only the first smudge under the trigger point is wiped per move event, and a bubble is
        // added at that point.
        foreach (P001Disease disease in Pig.Smudges)
        {
            if (disease.IsHitMe(tool.TriggerPointInScreen()))
            {
                // The scrub sound starts only if it is not already playing, so continuous rubbing
                // does not restart it on every move.
                if (!Common.IsPlaySoundEffect("P001:1004"))
                {
                    Common.PlaySoundEffect("P001:1004");
                }
                disease.Wipe();
                disease.AddBubble(tool.TriggerPointInScreen());
                disease.HidePrompt();
                Pig.CurrentState = PigState.PigStateEnjoy;

                // This check runs on the same move that finishes the last smudge, so the tool goes
                // back while the finishing effect below still plays.
                if (Pig.IsCured(P001ItemType.P001ItemTypeShampoo))
                {
                    tool.IsCompleted = true;
                    tool.GoBack(true);
                    Pig.CurrentState = PigState.PigStateUncomfortable;
                }

                if (disease.IsWiped())
                {
                    Common.StopSoundEffect("P001:1015");
                    Common.PlaySoundEffect("P001:1015");

                    Common.PlaySoundEffect("P001:1009");
                    disease.ShowParticleEffect("done-little");
                }
                break;
            }
        }

        return false;
    }

    protected bool OnToolShampooTouchEnd(DragObject sender)
    {
        Pig.DisableColliderAndPrompt();
        // Releasing the shampoo ends the Enjoy state that was set while rubbing.
        Pig.CurrentState = PigState.PigStateUncomfortable;
        return false;
    }

    protected bool OnToolSprayTouchBegin(DragObject sender)
    {
        Pig.CurrentItemType = P001ItemType.P001ItemTypeSpray;
        return false;
    }

    protected bool OnToolSprayMoving(DragObject sender, Vector2 delta)
    {
        P001Spray spray = sender as P001Spray;
        foreach (P001Wound wound in Pig.Wounds)
        {
            bool isHitPoints = false;
            // A wound counts as hit if any spray point lies over it, because |= accumulates across
            // all points. Example: with 3 points where only point 2 overlaps, isHitPoints ends
            // true.
            for (int i = 0; i < spray.Points.Count; i++)
            {
                isHitPoints |= wound.IsHitMe(spray.PointInScreen(i));
            }

            // A wound takes spray only after its dreg is cleared, so the tweezers step must come
            // first on wounds that have a dreg.
            if (wound.IsClearDreg() && isHitPoints)
            {
                wound.Wipe();
                wound.HidePrompt();
                Pig.CurrentState = PigState.PigStatePain;

                if (Pig.IsCured(P001ItemType.P001ItemTypeSpray))
                {
                    spray.IsCompleted = true;
                    spray.GoBack(true);

                    // Stops the spray sound that P001Spray starts on drag start; TouchEnd also
                    // stops it.
                    Common.StopSoundEffect("P001:1008");
                }

                if (wound.IsWiped())
                {
                    Common.PlaySoundEffect("P001:1009");
                    wound.ShowParticleEffect("done-little");
                }
                break;
            }
        }
        return false;
    }

    protected bool OnToolSprayTouchEnd(DragObject sender)
    {
        Common.StopSoundEffect("P001:1008");
        Pig.DisableColliderAndPrompt();
        return false;
    }

    protected bool OnToolSyringeTouchBegin(DragObject sender)
    {
        Pig.CurrentItemType = P001ItemType.P001ItemTypeSyringe;
        return false;
    }

    protected bool OnToolSyringeMoving(DragObject sender, Vector2 delta)
    {
        P001Syringe syringe = sender as P001Syringe;
        // A single hit completes the syringe task. GoBack is not called here, because P001Syringe
        // sends itself back when its animation completes.
        if (Pig.Fever.IsHitMe(syringe.TriggerPointInScreen()))
        {
            Common.PlaySoundEffect("P001:1016");
            Common.PlaySoundEffect("P001:1007");
            // The fever collider is projected with Camera.main, while the syringe converts this
            // screen point back with the UI camera.
            syringe.PlaySkeletonAnimation(Camera.main.WorldToScreenPoint(Pig.Fever.DiseaseCollider.transform.position));
            Pig.Fever.HidePrompt();
            Pig.Fever.AutoWipe(3);
            Pig.FeverFx.emit = false;
            Pig.ShowParticleEffect("plantdone", "an_pig_001", 2f, new Vector3(0, 0, 0));
            Pig.CurrentState = PigState.PigStateInjection;
            syringe.IsCompleted = true;
        }
        return false;
    }

    protected bool OnToolSyringeTouchEnd(DragObject sender)
    {
        Pig.DisableColliderAndPrompt();
        return false;
    }


    /// <summary>
    /// Runs 1 s after the hangtag lands, through Invoke in OnToolHangtagMoving.
    /// </summary>
    protected void OnCompleteHangtag()
    {
        Common.PlaySoundEffect("P001:1012");

        ChopAni.SetActive(true);
        ChopFx2.SetActive(true);

        CompleteGame(2);
    }

    protected bool OnToolHangtagTouchBegin(DragObject sender)
    {
        // Stops the swing and zeroes the rotation before the drag, then records the transform.
        Hangtag.StopFloat();
        Hangtag.SaveCurrentTransform();
        Pig.CurrentItemType = P001ItemType.P001ItemTypeHangtag;
        return false;
    }

    protected bool OnToolHangtagMoving(DragObject sender, Vector2 delta)
    {
        // On a hit, the dragged copy removes itself and the real tag on the pig is shown. This is
        // the only handler path that returns true.
        if (Pig.Hangtag.IsHitMe(Hangtag.TriggerPointInScreen()))
        {
            Pig.DisableColliderAndPrompt();
            Hangtag.RemoveSelf();

            // Show Real Hangtag
            Pig.Hangtag.gameObject.renderer.enabled = true;
            Pig.Hangtag.gameObject.SetActive(true);

            // Play effect
            Common.PlaySoundEffect("P001:1009");
            Common.PlaySoundEffect("P001:1017");

            Pig.Hangtag.ShowParticleEffect("done-little");
            // Invoke finds the method by its name string, so renaming OnCompleteHangtag leaves
            // this call without a target.
            Invoke("OnCompleteHangtag", 1);

            return true;
        }
        return false;
    }


    protected bool OnToolHangtagTouchEnd(DragObject sender)
    {
        Pig.DisableColliderAndPrompt();
        return false;
    }
    #endregion

    /// <summary>
    /// Reached through the 0.5 s timer tween in Update. The toolbar slides out, and the hangtag
    /// drops in after 2 s.
    /// </summary>
    void OnCompletedGame()
    {
        ToolBar.LeaveToolBar();
        Hangtag.Enter(2f);

        Pig.CurrentState = PigState.PigStateVictory;
    }

    #region Overridden Methods

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P001;
    }

    /// <summary>
    /// During the guided first visit (phase sEnterP001), the back button shows a guide message
    /// instead of leaving.
    /// </summary>
    protected override void OnGobackClick()
    {
        if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sEnterP001)
        {
            MessageBoxDialog.ShowMessage(GameGuideTemplate.Tem("P001", "1").Text, null, 0f);
        }
		else
		{
			base.OnGobackClick();
		}
    }


    /// <summary>
    /// Finishing this page during the guide advances the phase to sBeginCarTask; in other phases
    /// the phase stays unchanged.
    /// </summary>
    protected override void OnNotifyGameCompleted()
    {
        base.OnNotifyGameCompleted();

        if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sEnterP001)
        {
            DataManager.DataCenter.GameGuide.Phase = DataCenter.GameGuidePhase.sBeginCarTask;
        }
    }

    #endregion

}

/*
 * Drives a cow-care scene as a chain of stages: wiping soil off the cow with a duster, dragging a
 * milk pot onto a target, milking by drag strokes on the udder, calming the cow if milking is too
 * rough, then pouring the milk into a machine until the pot is empty. Each stage ends by tweening
 * the camera to a near or far marker, and the tween's completion callback sets up the next stage
 * by registering drag handlers on the objects involved. mState gates the duster and the final
 * check in Update, while mIsAngry, mCarelessTimes and the stroke counters are shared by the
 * milking and calming handlers.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class P005Scene : PBase
{
    public P005Duster Duster;
    public P005Cow Cow;
    public P005MilkPot MilkPot;
    public GameObject MilkPrompt;
    public ParticleEmitter AngryEffect;
    public P005Slider MilkSlider;
    public P005Maching Maching;
    public GameObject DragObjectCollider;
    public GameObject BackGround;
    public P005MilkBoxDisplay MilkBoxDisplay;
    public P005DusterToolBar DusterToolBar;
    public ParticleEmitter TouchCowEffect;
    public GameObject Effects;

    /// <summary>
    /// Only one camera tween runs at a time; MoveCameraToGameObject kills the previous one, so its
    /// completion callback never runs.
    /// </summary>
    protected Tweener mCameraTweener;
    /// <summary>
    /// Moves Start, PreWipe, Wipe through the duster handlers, stays Wipe through milking, becomes
    /// Clean when the pour phase is set up and CompleteGame once the pot is empty.
    /// </summary>
    protected P005State mState;
    protected ArrowsPromptObject mMilkPotPrompt;
    protected FingerVerticalPromptObject mMilkFingerPrompt;
    protected FingerPromptObject mStrokeCowPrompt;
    protected FingerPromptObject mPotFingerPrompt;
    protected ABSTweenComponent mPromptScaleTweener;
    protected ABSTweenComponent mPromptColorTweener;
    /// <summary>
    /// Roughness score for the milking drag: fast moves add their length and slow moves decay it;
    /// above 500 the cow turns angry.
    /// </summary>
    protected float mCarelessTimes;
    /// <summary>
    /// Total drag since pouring started; pouring stops once its length exceeds 64.
    /// </summary>
    protected Vector2 mPouringMovedLength = Vector2.zero;
    /// <summary>
    /// Offset by which the pot was snapped onto the pour point, subtracted again when pouring stops
    /// so the pot returns to where the drag left it.
    /// </summary>
    protected Vector3 mPouringMovedOffset = Vector3.one;
    /// <summary>
    /// Running sum of vertical drag deltas in the current milking touch; a stroke counts when it
    /// falls below -100.
    /// </summary>
    protected float mMilkCowDistance;
    /// <summary>
    /// Set after a counted stroke and cleared only when the sum rises above 0, so one long drag
    /// past -100 counts once.
    /// </summary>
    protected bool mIsMilkCowAlready;
    protected DragObject mMilkPotJoint;
    /// <summary>
    /// True from the angry reaction until the cow is calmed; while set, roughness is not measured.
    /// </summary>
    protected bool mIsAngry;
    protected bool mIsPouringMilk;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P005;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        InitDuster();
        InitPrompt();
        // Replaces any assigned emitter with the one found by name; GameObject.Find returns null
        // when none exists, and GetComponent on it then throws.
        TouchCowEffect = GameObject.Find("TouchCowEffect").GetComponent<ParticleEmitter>();
    }

    protected void InitPrompt()
    {
        mMilkPotPrompt = new ArrowsPromptObject();
        mMilkFingerPrompt = new FingerVerticalPromptObject();
        mStrokeCowPrompt = new FingerPromptObject();
        mPotFingerPrompt = new FingerPromptObject();
    }

    protected void InitDuster()
    {
        Duster.OnTouchBegin += OnDusterTouchBegin;
        Duster.OnTouchEnd += OnDusterTouchEnd;
        Duster.OnMoving += OnDusterMoving;
    }


    void Start()
    {
        DusterToolBar.Enter();
        Cow.CurrentState = CowState.idle;
        MilkPrompt.SetActive(true);
        // The prompt stays active but fully transparent; ShowMilkPrompt fades it in only while the
        // pot is held.
        MilkPrompt.renderer.material.color = new Color(1f, 1f, 1f, 0f);
    }

    void Update()
    {
        // Runs only in the Clean stage once the pot's Schedule drops to 0.01 or less; setting
        // CompleteGame right away keeps this block from running on later frames.
        if (mState == P005State.Clean && MilkPot.Schedule <= 0.01)
        {
            mMilkPotJoint.RemoveEventFocus();
            MilkPot.gameObject.GetComponent<BoxCollider>().isTrigger = true;
            MilkPot.StopPourOutTheCowMilk();
            Maching.StopPourOutMilk();
            Common.StopSoundEffect("P005:1017");
            Common.StopSoundEffect("P005:1017_1");
            mState = P005State.CompleteGame;
            mMilkPotJoint.enabled = false;
            MilkPot.enabled = false;
            MilkPot.Leave();
            MilkBoxDisplay.Leave();
            Invoke("OnMilkCleanOver", 1f);
        }
    }

    //奶盒出现 手指引导画面
    protected bool OnMilkPotPlacedTouchBegin(DragObject sender)
    {
        Common.PlaySoundEffect("P005:1007");
        mPotFingerPrompt.HidePrompt();
        // Shows arrows and a pulsing target at MilkPrompt while the pot is held during placement.
        mMilkPotPrompt.ShowPrompt(MilkPrompt, 1f);
        ShowMilkPrompt();
        return false;
    }

    protected bool OnMilkPotPlacedTouchEnd(DragObject sender)
    {
        mMilkPotPrompt.HidePrompt();
        HideMilkPrompt();
        return false;
    }

    protected bool OnMilkPotPlacedMoving(DragObject sender, Vector2 delta)
    {
        // Within 1 world unit of the target, the pot is tweened onto it over 0.5 s and its
        // dragging disabled; OnMilkPotPlaced runs from the tween's completion.
        if ((sender.gameObject.transform.position - MilkPrompt.transform.position).magnitude < 1f)
        {
            TweenParms parms = new TweenParms();
            parms.Prop("position", MilkPrompt.transform.position);
            parms.OnComplete(OnMilkPotPlaced);
            HOTween.To(sender.gameObject.transform, 0.5f, parms);

            HideMilkPrompt();
            mMilkPotPrompt.HidePrompt();
            sender.enabled = false;
            return true;
        }

        return false;
    }


    protected bool OnMilkPotPourOutTouchBegin(DragObject sender)
    {
        Common.PlaySoundEffect("P005:1007");
        if (!MilkBoxDisplay.IsDisplay)
        {
            MilkBoxDisplay.Enter();
        }
        mPotFingerPrompt.HidePrompt();
        mMilkPotPrompt.ShowPrompt(MilkPrompt, 1f);
        ShowMilkPrompt();
        // The collider is solid only while the pot is held; touch end and the completion in Update
        // set it back to a trigger.
        MilkPot.gameObject.GetComponent<BoxCollider>().isTrigger = false;
        mIsPouringMilk = false;

        return false;
    }

    protected bool OnMilkPotPourOutTouchEnd(DragObject sender)
    {
        mMilkPotPrompt.HidePrompt();
        HideMilkPrompt();
        MilkPot.gameObject.GetComponent<BoxCollider>().isTrigger = true;
        MilkPot.StopPourOutTheCowMilk();
        Maching.StopPourOutMilk();
        Common.StopSoundEffect("P005:1017");
        Common.StopSoundEffect("P005:1017_1");
        mIsPouringMilk = false;
        return false;
    }

    protected bool OnMilkPotPourOutMoving(DragObject sender, Vector2 delta)
    {
        if (mIsPouringMilk)
        {
            //倒出来以后

            mPouringMovedLength += delta;
            //没有移动
            if (mPouringMovedLength.magnitude <= 64)
            {
                return true;
            }

            MilkPot.StopPourOutTheCowMilk();
            Maching.StopPourOutMilk();
            Common.StopSoundEffect("P005:1017");
            Common.StopSoundEffect("P005:1017_1");

            mIsPouringMilk = false;


            // Undoes the snap done when pouring began.
            sender.transform.position -= mPouringMovedOffset;

            return false;

        }
        else
        {
            //还没有倒出奶
            if (delta.magnitude >= 2f)
            {
                return false;
            }
            if (Maching.IsTrigger(sender.gameObject))
            {
                // MilkPrompt's parent was moved to the machine's trigger point in
                // NotifyAddFixedJointToMilkPot, so the pot is snapped there and the offset kept
                // for undoing the snap.
                MilkPot.PourOutTheCowMilk(MilkPrompt.transform.parent.position);
                Maching.StartPourOutMilk();
                mMilkPotPrompt.HidePrompt();
                HideMilkPrompt();
                mPouringMovedOffset = MilkPrompt.transform.parent.position - sender.gameObject.transform.position;
                sender.gameObject.transform.position = MilkPrompt.transform.parent.position;
                mIsPouringMilk = true;
                mPouringMovedLength = Vector2.zero;
                Common.PlaySoundEffect("P005:1017");
                Common.PlaySoundEffect("P005:1017_1");
                return true;
            }
            else
            {
                // A still move while not over the machine stops any pour and its sounds.
                MilkPot.StopPourOutTheCowMilk();
                Maching.StopPourOutMilk();
                Common.StopSoundEffect("P005:1017");
                Common.StopSoundEffect("P005:1017_1");
            }
            return false;
        }
    }

    protected bool OnDusterTouchBegin(DragObject sender)
    {
        Common.PlaySoundEffect("P005:1003");
        // The first touch in Start begins the camera move and enters PreWipe; a release before the
        // camera arrives returns to Start, and OnCameraMoveNearByWipe then enters Wipe without
        // showing the prompt.
        if (mState == P005State.Start)
        {
            MoveCameraToNear(OnCameraMoveNearByWipe);
            mState = P005State.PreWipe;
        }
        else if (mState == P005State.Wipe)
        {
            Cow.ShowPrompt();
        }
        return false;
    }

    protected bool OnDusterTouchEnd(DragObject sender)
    {
        Cow.HidePrompt();
        if (mState == P005State.PreWipe)
        {
            mState = P005State.Start;
        }
        return false;
    }


    protected bool OnDusterMoving(DragObject sender, Vector2 delta)
    {
        if (mState != P005State.Wipe)
        {
            return false;
        }
        P005Duster duster = sender as P005Duster;

        // Checks the duster's trigger point against each soil item and wipes only the first one
        // hit per move.
        foreach (P004Disease item in Cow.Soil)
        {
            if(WJUtils.IsScreenPointHitGameObject(duster.TriggerPointInScreen(), item.gameObject, false))
            {
                // Started only when not already playing, so continuous wiping doesn't restart it
                // every move.
                if (!Common.IsPlaySoundEffect("P005:1004"))
                {
                    Common.PlaySoundEffect("P005:1004");
                }
                item.HidePrompt();
                item.Wipe();
                break;
            }
        }

        // Once every soil item is wiped, the duster returns and the camera moves far after 0.5 s.
        if (Cow.IsClean())
        {
            duster.GoBack(true);
            Invoke("OnCleanOver", 0.5f);
            return true;
        }
        return false;
    }


    protected bool OnMilkCowTouchBegin(DragObject sender)
    {

        mMilkFingerPrompt.HidePrompt();

        // Each new touch resets the stroke and roughness counters.
        mIsMilkCowAlready = false;
        mMilkCowDistance = 0;
        mCarelessTimes = 0;

        return true;
    }

    protected bool OnMilkCowMoving(DragObject sender, Vector2 delta)
    {
        if (!mIsAngry)
        {
            // For example moves of 200, 200 and 150 give 200, 400 and 550, triggering anger on the
            // third; a move of 200 followed by one of 10 leaves 140.
            if (delta.magnitude >= 25)
            {
                mCarelessTimes += delta.magnitude;
            }
            else
            {
                mCarelessTimes *= 0.7f;
            }

            if (mCarelessTimes > 500)
            {
                // Soil is hidden so it can't be milked while the cow is angry;
                // OnCameraMoveNearByMilk reactivates it.
                foreach (P005Disease disease in Cow.Soil)
                {
                    disease.gameObject.SetActive(false);
                }

                MoveCameraToFar(OnCameraMoveFarByAngryCow);
                Common.PlaySoundEffect("P005:1022");
                Common.PlaySoundEffect("P005:1010");

                Cow.CurrentState = CowState.getangry;
                mCarelessTimes = 0;
                sender.GoBack(true);

                mIsAngry = true;
                return true;
            }
        }

        mMilkCowDistance += delta.y;
        if (mMilkCowDistance > 0)
        {
            mIsMilkCowAlready = false;
        }

        if (mMilkCowDistance < -100 && !mIsMilkCowAlready)
        {
            mIsMilkCowAlready = true;
            // A stroke adds milk only while the cow isn't already in its MilkCow state.
            if (Cow.CurrentState != CowState.MilkCow)
            {
                if (!Common.IsPlaySoundEffect("P005:1008"))
                {
                    Common.PlaySoundEffect("P005:1008");
                }
                MilkPot.MilkTheCowMilk(0.2f);
                Cow.CurrentState = CowState.MilkCow;
                TweenParms parms = new TweenParms();
                // The slider follows the pot's Schedule with a 0.6 s tween.
                parms.Prop("Value", MilkPot.Schedule);
                HOTween.To(MilkSlider, 0.6f, parms);

                // At a full pot the soil is hidden and the camera moves far after 1.5 s.
                if (MilkPot.Schedule >= 1)
                {
                    foreach (P005Disease disease in Cow.Soil)
                    {
                        disease.gameObject.SetActive(false);
                    }

                    Invoke("NotifyMoveCameraToFarAfterMilkCow", 1.5f);
                }
            }
        }
        return true;
    }

    protected bool OnMilkCowTouchEnd(DragObject sender)
    {
        return true;
    }

    protected bool OnCowTouchBegin(DragObject sender)
    {

        mStrokeCowPrompt.HidePrompt();

        return true;
    }

    protected bool OnCowMoveStart(DragObject sender)
    {

        Common.StopSoundEffect("P005:1012");
        Common.PlaySoundEffect("P005:1012");
        Cow.CurrentState = CowState.enjoy;

        TouchCowEffect.emit = true;
        Vector3 touchPosition = UICamera.currentTouch.pos;
        // z sets the distance from the camera at which ScreenToWorldPoint places the effect.
        touchPosition.z = 6;
        TouchCowEffect.transform.position = Camera.main.ScreenToWorldPoint(touchPosition);

        return true;
    }

    protected bool OnCowTouchEnd(DragObject sender)
    {
        // Releasing before the cow calms puts it back in its angry state.
        Cow.CurrentState = CowState.angry;

        TouchCowEffect.emit = false;

        return true;
    }

    protected bool OnCowMoving(DragObject sender, Vector2 delta)
    {
        if (!Common.IsPlaySoundEffect("P005:1011"))
        {
            Common.PlaySoundEffect("P005:1011");
        }
        Vector3 touchPosition = UICamera.currentTouch.pos;
        touchPosition.z = 6;
        TouchCowEffect.transform.position = Camera.main.ScreenToWorldPoint(touchPosition);

        // Drag length feeds Cow.PacifyTimes, and Cow.IsAngry decides when enough stroking has been
        // done.
        Cow.PacifyTimes += delta.magnitude;
        if (!Cow.IsAngry())
        {

            TouchCowEffect.emit = false;
            Cow.CurrentState = CowState.happy;
            Effects.SetActive(true);
            Common.PlaySoundEffect("P005:1023_1");
            sender.GoBack(true);
            // Disabling the collider stops further stroking; OnCameraMoveFarByAngryCow re-enables
            // it if the cow turns angry again.
            Cow.gameObject.GetComponent<BoxCollider>().enabled = false;
            AngryEffect.emit = false;
            // Calmed, so careless milking can make the cow angry again.
            mIsAngry = false;
            Invoke("NotifyMoveCameraToNearAfterPacifyCow", 2f);
        }

        return true;
    }


    protected void OnMilkPotPlaced()
    {
        MoveCameraToNear(OnCameraMoveNearByMilk);
    }

    protected void OnCleanOver()
    {

        MoveCameraToFar(OnCameraMoveFarByWipe);

    }

    protected void OnVictoryAnimationCompleted()
    {
        // Unsubscribed first so the handler runs once per victory animation.
        Cow.OnAnimationCompleted -= OnVictoryAnimationCompleted;
        Cow.WalkAway("HoPathLeave", 5f, () =>
        {
            // Removing the placement handlers keeps the pot's next entry from snapping to
            // MilkPrompt; the pour handlers are attached to its joint target instead.
            MilkPot.OnTouchBegin -= OnMilkPotPlacedTouchBegin;
            MilkPot.OnTouchEnd -= OnMilkPotPlacedTouchEnd;
            MilkPot.OnMoving -= OnMilkPotPlacedMoving;

            Common.StopSoundEffect("P005:1013");

            Maching.Enter(0f);

            Invoke("NotifyMilkClean", 0.6f);

            Destroy(Cow.gameObject);
        });
    }

    protected void OnMilkCleanOver()
    {
        // Darkens the background to half-transparent black over 1 s after a 0.6 s delay while the
        // machine finishes.
        TweenParms tp1 = new TweenParms();
        tp1.Prop("color", new Color(0f, 0f, 0f, 0.5f));
        tp1.Delay(0.6f);
       HOTween.To(BackGround.renderer.material, 1f, tp1);

        Maching.CompleteProductionAndMoveIn(CompleteGame);
    }

    protected void OnCameraMoveNearByMilk()
    {
        mMilkFingerPrompt.ShowPrompt(Cow.gameObject.FindGameObjectByNameInAllChildren("nitu1 1"), 1f);
        MilkSlider.Enter();

        // Runs after the first camera move and again after calming the cow; each soil item gets a
        // DragObject and milking handlers only once, so handlers are never doubled.
        foreach (P005Disease disease in Cow.Soil)
        {
            disease.gameObject.SetActive(true);

            if (disease.GetComponent<DragObject>() != null)
            {
                continue;
            }

            disease.GetComponent<MeshCollider>().enabled = true;
            DragObject dragObj = disease.gameObject.AddComponent<DragObject>();
            dragObj.TouchEffectScaleBy = Vector3.zero;
            dragObj.TouchEffectRotationBy = Vector3.zero;
            dragObj.TouchEffectPositionBy = Vector3.zero;
            dragObj.OnTouchBegin += OnMilkCowTouchBegin;
            dragObj.OnTouchEnd += OnMilkCowTouchEnd;
            dragObj.OnMoving += OnMilkCowMoving;

            disease.gameObject.transform.localScale = Vector3.one * 2f;


        }
    }

    protected void OnCameraMoveFarByMilk()
    {
        Cow.CurrentState = CowState.victory;
        Cow.OnAnimationCompleted += OnVictoryAnimationCompleted;
    }

    protected void OnCameraMoveFarByAngryCow()
    {
        AngryEffect.emit = true;

        MilkSlider.Leave();
        mStrokeCowPrompt.ShowPrompt(Cow.gameObject, new Vector3(-15f, 100f, 0f));

        // On later angry episodes the collider already exists and is only re-enabled; the first
        // call adds it together with the DragObject and stroking handlers.
        if (Cow.gameObject.GetComponent<BoxCollider>() != null)
        {
            Cow.gameObject.GetComponent<BoxCollider>().enabled = true;
            return;
        }

        BoxCollider collider = Cow.gameObject.AddComponent<BoxCollider>();
        collider.center = new Vector3(0, 0.8f, -0.2f);
        collider.size = new Vector3(1, 0.8f, 1.5f);


        DragObject dragObj = Cow.gameObject.AddComponent<DragObject>();
        dragObj.TouchEffectPositionBy = Vector3.zero;
        dragObj.TouchEffectRotationBy = Vector3.zero;
        dragObj.TouchEffectScaleBy = Vector3.zero;
        dragObj.OnTouchBegin += OnCowTouchBegin;
        dragObj.OnMoveBegin += OnCowMoveStart;
        dragObj.OnTouchEnd += OnCowTouchEnd;
        dragObj.OnMoving += OnCowMoving;
    }




    protected void OnCameraMoveFarByWipe()
    {
        if (!Common.IsPlaySoundEffect("P005:1020"))
        {
            Common.PlaySoundEffect("P005:1021");
        }
        DusterToolBar.Leave();
        MilkPot.Enter(() =>
        {
            mPotFingerPrompt.ShowPromptObjectToObject(MilkPot.gameObject, MilkPrompt.gameObject, new Vector3(0.2f, -0.05f, 0f), new Vector3(0.2f, -0.05f, 0f));
        });
        MilkPot.OnTouchBegin += OnMilkPotPlacedTouchBegin;
        MilkPot.OnTouchEnd += OnMilkPotPlacedTouchEnd;
        MilkPot.OnMoving += OnMilkPotPlacedMoving;

    }

    protected void OnCameraMoveNearByWipe()
    {
        // Prompt only if the duster is still held; the state becomes Wipe either way.
        if (mState == P005State.PreWipe)
        {
            Cow.ShowPrompt();
        }
        mState = P005State.Wipe;
    }




    protected void NotifyAddFixedJointToMilkPot()
    {
        MilkPot.enabled = true;
        // The pour handlers go on the DragObject of the fixed-joint target, not on the pot; Update
        // uses this field, so it is set before the state becomes Clean.
        mMilkPotJoint = MilkPot.AddFixedJointTarget().GetComponent<DragObject>();
        mMilkPotJoint.OnTouchBegin += OnMilkPotPourOutTouchBegin;
        mMilkPotJoint.OnTouchEnd += OnMilkPotPourOutTouchEnd;
        mMilkPotJoint.OnMoving += OnMilkPotPourOutMoving;
        mState = P005State.Clean;

        // Moves the pour point onto the machine's trigger, where OnMilkPotPourOutMoving snaps the
        // pot.
        MilkPrompt.transform.parent.transform.position = Maching.TriggerPoint.transform.position;
    }

    protected void NotifyMilkClean()
    {
        DragObjectCollider.transform.localPosition = new Vector3(0, 0, -1.5f);
        Maching.name = "DragObjectCollider";

        MilkPot.Enter(() =>
        {
            mPotFingerPrompt.ShowPromptObjectToObject(MilkPot.gameObject, Maching.TriggerPoint, new Vector3(0.2f, -0.05f, 0f), new Vector3(0.2f, -0.05f, 0f));
        });
        // The pot is disabled now and re-enabled 1 s later when the joint is added.
        MilkPot.AddRigidbody();
        MilkPot.enabled = false;

        Invoke("NotifyAddFixedJointToMilkPot", 1f);
    }

    protected void NotifyMoveCameraToNearAfterPacifyCow()
    {
        MoveCameraToNear(OnCameraMoveNearByMilk);
    }

    protected void NotifyMoveCameraToFarAfterMilkCow()
    {
        MilkPot.FadeOut();
        MilkSlider.Leave();
        MoveCameraToFar(OnCameraMoveFarByMilk);
    }

    protected void StopMilkPromptTweener()
    {
        // Killing both tweens first keeps Show and Hide from stacking tweens on the same
        // properties.
        if (mPromptScaleTweener != null)
        {
            mPromptScaleTweener.Kill();
            mPromptScaleTweener = null;

        }

        if (mPromptColorTweener != null)
        {
            mPromptColorTweener.Kill();
            mPromptColorTweener = null;
        }
    }

    protected void ShowMilkPrompt()
    {
        StopMilkPromptTweener();
        MilkPrompt.transform.localScale = Vector3.one;
        Sequence colorLoop = new Sequence();
        // Alpha pulses 0 to 0.5 to 0 once a second and scale 1 to 1.05 to 1 every 1.2 s; loops of
        // -1 repeat until StopMilkPromptTweener kills them.
        colorLoop.Append(HOTween.To(MilkPrompt.renderer.material, 0.5f, new TweenParms().Prop("color", new Color(1, 1, 1, 0.5f))));
        colorLoop.Append(HOTween.To(MilkPrompt.renderer.material, 0.5f, new TweenParms().Prop("color", new Color(1, 1, 1, 0f))));
        colorLoop.loops = -1;
        mPromptColorTweener = colorLoop;
        mPromptColorTweener.PlayForward();

        Sequence scaleLoop = new Sequence();
        scaleLoop.Append(HOTween.To(MilkPrompt.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(1.05f, 1.05f, 1.05f))));
        scaleLoop.Append(HOTween.To(MilkPrompt.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))));
        scaleLoop.loops = -1;
        mPromptScaleTweener = scaleLoop;
        mPromptScaleTweener.PlayForward();

    }

    protected void HideMilkPrompt()
    {
        StopMilkPromptTweener();
        // Grows the prompt to twice its size while fading it out over 0.3 s; the tweens are stored
        // so the next Show can kill them.
        mPromptScaleTweener = HOTween.To(MilkPrompt.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one * 2f));
        mPromptColorTweener = HOTween.To(MilkPrompt.renderer.material, 0.3f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)));
    }

    protected void MoveCameraToFar(TweenDelegate.TweenCallback callback)
    {
        MoveCameraToGameObject("CameraPosFar", callback);
    }

    protected void MoveCameraToNear(TweenDelegate.TweenCallback callback)
    {
        MoveCameraToGameObject("CameraPosNear", callback);
    }

    protected void MoveCameraToGameObject(string goName, TweenDelegate.TweenCallback callback)
    {
        // Killing the running tween also drops its OnComplete callback, so a move interrupted by a
        // newer one never starts its stage.
        if (mCameraTweener != null)
        {
            mCameraTweener.Kill();
        }

        // The marker is looked up by name on every call; Find returns null if it is missing, which
        // then throws.
        GameObject go = GameObject.Find(goName);
        TweenParms parms = new TweenParms();
        // Local position and rotation are copied, so they match the marker's world pose only when
        // the camera and marker share a parent.
        parms.Prop("localPosition", go.transform.localPosition);
        parms.Prop("localRotation", go.transform.localRotation);
        parms.OnComplete(callback);
        parms.Ease(EaseType.Linear);

        mCameraTweener = HOTween.To(Camera.main.transform, 0.4f, parms);
    }
}

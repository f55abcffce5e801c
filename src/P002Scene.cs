/*
 * Runs a cleanup scene in three stages: dragging rubbish into a bin, spraying dirt patches with a
 * water pie, and straightening fences. Two hammer steps follow and end the page. SuperAwake picks
 * at random which stages play and hides the others. Each stage's Start method either sets up its
 * drag handlers or passes straight to the next enabled stage, so the chain always runs rubbish,
 * then land, then fence. Stages advance through callbacks: the bin sliding away starts
 * StartCleanLand, the cleaned land invokes StartReplaceFance, and the last replaced fence calls
 * StartKnockNail.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections.Generic;

public class P002Scene : PBase 
{
    /// <summary>
    /// InitTrashcan overwrites this with a P002Trashcan component added to the scene's bin object.
    /// </summary>
    public P002Trashcan Trashcan;

    /// <summary>
    /// InitDirtySoil fills this from the dust objects. The entries stay in the list even when
    /// HideCleanLand later deactivates those objects.
    /// </summary>
    public List<P002DirtySoil> DirtySoil = new List<P002DirtySoil>();

    /// <summary>
    /// InitFence fills this with three entries. OnReplaced needs every entry replaced before the
    /// hammer stage starts.
    /// </summary>
    public List<P002Fence> Fences = new List<P002Fence>();

    /// <summary>
    /// This class never assigns it. StartCleanLand relies on it and subscribes to its Item's drag
    /// events.
    /// </summary>
    public P002WaterPie WaterPie;

    /// <summary>
    /// The land, fence and nail stages each deactivate this object when they start.
    /// </summary>
    public GameObject RubCollider;

    public GameObject BackCollider;

    /// <summary>
    /// Only StartClearRubbish sets this, and only to clearTheRubbish.
    /// </summary>
    protected P002GameState mState;

    /// <summary>
    /// StartClearRubbish creates both prompt objects. Only the rubbish drag handlers use them.
    /// </summary>
    protected FingerPromptObject mFingerPrompt;

    protected ArrowsPromptObject mArrowsPrompt;

    /// <summary>
    /// SuperAwake decides these stage flags once. Each Start method reads its own flag and either
    /// sets up its stage or skips to the next one.
    /// </summary>
    protected bool mNeedClearRubbish;

    protected bool mNeedClearLand;

    protected bool mNeedReplaceFance;

    protected override void SuperAwake()
    {
        // The bin and dust components are added before the Hide methods can deactivate those
        // objects, because GameObject.Find cannot reach inactive objects.
        base.SuperAwake();
        InitTrashcan();
        InitDirtySoil();
        // Each flag is always true on the first run and about 51% likely on later runs (see
        // CanDoByRandom).
        mNeedClearLand = CanDoByRandom();
        mNeedClearRubbish = CanDoByRandom();
        mNeedReplaceFance = CanDoByRandom();

        //保证至少有一部分环节需要播放
        if (!(mNeedReplaceFance || mNeedClearLand || mNeedClearRubbish))
        {
            mNeedReplaceFance = true;
        }

        // Skipped stages are put into their finished look here, before Start begins the chain.
        if (!mNeedClearRubbish)
        {
            HideClearRubbish();
        }
        if (!mNeedClearLand)
        {
            HideCleanLand();
        }
        if (!mNeedReplaceFance)
        {
            HideReplaceFance();
        }
    }

    protected void InitHammer()
    {
        P002Hammer h1 = GameObject.Find("p002_hammer_01").AddComponent<P002Hammer>();
        h1.OnCompleted += OnHammer1Completed;
        h1.TargetPosition = GameObject.Find("hammer_position");
        h1.PromptPosition = GameObject.Find("hammer_prompt_position");
        h1.GetComponent<Collider>().enabled = true;

        P002Hammer h2 = GameObject.Find("p002_hammer_02").AddComponent<P002Hammer>();
        h2.OnCompleted += OnHammer2Completed;
        h2.GetComponent<Collider>().enabled = true;
    }

    protected void InitFence()
    {
        // The fourth fence is dragged into place, so the position component and the collider sit
        // on the fence itself.
        GameObject fence1 = GameObject.Find("sc_p002_fence_04");
        P002FenceByPosition p1 = fence1.AddComponent<P002FenceByPosition>();
        p1.RealTarget = fence1;
        p1.CorrectTarget = GameObject.Find("sc_p002_fence_04_1");
        p1.OnReplaced += OnReplaced;
        p1.GetComponent<Collider>().enabled = true;
        Fences.Add(p1);

        // The third and second fences turn about separate point objects. The rotation component
        // and collider sit on the point, and RealTarget is the fence mesh it moves.
        fence1 = GameObject.Find("sc_p002_fence_03_point");
        fence1.GetComponent<Collider>().enabled = true;
        P002Fence p2 = fence1.AddComponent<P002FenceByRotation>();
        p2.RealTarget = GameObject.Find("sc_p002_fence_03");
        p2.CorrectTarget = GameObject.Find("sc_p002_fence_03_1");
        p2.OnReplaced += OnReplaced;
        Fences.Add(p2);

        fence1 = GameObject.Find("sc_p002_fence_02_point");
        fence1.GetComponent<Collider>().enabled = true;
        p2 = fence1.AddComponent<P002FenceByRotation>();
        p2.RealTarget = GameObject.Find("sc_p002_fence_02");
        p2.CorrectTarget = GameObject.Find("sc_p002_fence_02_1");
        p2.OnReplaced += OnReplaced;
        Fences.Add(p2);
    }

    protected void InitTrashcan()
    {
        Trashcan = GameObject.Find("sc_bucket_002").AddComponent<P002Trashcan>();
    }

    protected void InitDirtySoil()
    {
        // Names 0 to 9 are probed and missing numbers are skipped, so gaps in the scene names are
        // allowed.
        for (int i = 0; i < 10; i++)
        {
            GameObject o = GameObject.Find("sc_p002_dust_" + i);
            if (o != null)
            {
                DirtySoil.Add(o.AddComponent<P002DirtySoil>());
            }
        }
    }

    private void Start()
    {
        Invoke("StartClearRubbish", 1);
    }

    protected bool OnRubbishTouchBegin(DragObject sender)
    {
        Common.PlaySoundEffect("P002:1002");
        mFingerPrompt.HidePrompt();
        mArrowsPrompt.ShowPrompt(Trashcan.TriggerPoint, 1.0f);
        // Physics is suspended while the piece is held, so gravity and collisions cannot move it
        // during the drag. OnRubbishTouchEnd restores physics.
        DisableRigidbody(sender.gameObject);
        Trashcan.State = P002TrashcanState.open;
        return false;
    }

    protected bool OnRubbishTouchEnd(DragObject sender)
    {
        // A release anywhere except at the bin drops the piece back under physics and closes the
        // lid.
        mArrowsPrompt.HidePrompt();
        EnableRigidbody(sender.gameObject);
        Trashcan.State = P002TrashcanState.close;
        return true;
    }

    protected bool OnRubbishMoving(DragObject sender, Vector2 delta)
    {
        // The capture test works in screen pixels. With the piece at (400,300) and the bin's
        // trigger at (480,360), the offset is (-80,-60) with length 100, which is under 120, so
        // the piece is captured.
        Vector2 rp = Camera.main.WorldToScreenPoint(sender.gameObject.transform.position);
        Vector2 tp = Camera.main.WorldToScreenPoint(Trashcan.TriggerPoint.transform.position);
        Vector2 lp = rp - tp;
        if (lp.magnitude < 120)
        {
            Common.PlaySoundEffect("P002:1003");
            mArrowsPrompt.HidePrompt();
            GameObject go = sender.gameObject;
            DisableRigidbody(go);
            // Removing the DragObject means no further drag events reach these handlers for this
            // piece.
            Destroy(sender.GetComponent<DragObject>());
            TweenParms parms = new TweenParms();
            parms.Prop("position", Trashcan.TriggerPoint.transform.position);
            // After the 0.3 s flight the piece falls under physics and is destroyed at 0.5 s.
            // CleanRubbish runs at 0.6 s, after the destroy, so its search no longer finds this
            // piece.
            parms.OnComplete(() =>
            {
                EnableRigidbody(go);
                Destroy(go, 0.5f);
                Invoke("CleanRubbish", 0.6f);
                Trashcan.State = P002TrashcanState.close;
            });
            HOTween.To(go.transform, 0.3f, parms);
            return true;
        }
        return false;
    }

    protected bool OnWaterPieTouchBegin(DragObject Sender)
    {
        Common.PlaySoundEffect("P002:1005");
        foreach (P002DirtySoil soil in DirtySoil)
        {
            soil.ShowPrompt();
        }
        WaterPie.StartSprayWater();
        return false;
    }

    protected bool OnWaterPieTouchEnd(DragObject Sender)
    {
        foreach (P002DirtySoil soil in DirtySoil)
        {
            soil.HidePrompt();
        }
        WaterPie.StopSprayWater();
        return false;
    }

    protected bool OnWaterPieMoving(DragObject Sender, Vector2 delta)
    {
        //检测是不是所有的soil都被清扫干净了
        bool isCleanAll = true;
        // The break means at most one patch is cleared per move event. On the event that clears
        // the last patch, isCleanAll is already false from that patch's own check, so completion
        // is detected on the next move event.
        foreach (P002DirtySoil soil in DirtySoil)
        {
            if (!soil.IsClear())
            {
                isCleanAll = false;
            }
            bool isHit = false;
            // A patch counts as hit when any of the pie's points, taken in screen space, lands on
            // it.
            for (int i = 0; i < WaterPie.Points.Count; i++)
            {
                isHit |= soil.IsHitMe(WaterPie.PointInScreen(i));
            }
            if (isHit && !soil.IsClear())
            {
                soil.Clear();
                // Every prompt is hidden after any clear, even though spraying continues.
                for (int i = 0; i < DirtySoil.Count; i++)
                {
                    DirtySoil[i].HidePrompt();
                }
                break;
            }
        }
        //所有的soil都被清扫了小喷壶做退出场
        if (isCleanAll)
        {
            // The pie goes back, is marked completed and leaves over 0.6 s. The fence stage is
            // invoked after the same 0.6 s.
            WaterPie.StopSprayWater();
            Sender.GoBack(true);
            (Sender as DragItem).IsCompleted = true;
            WaterPie.Leave(0.6f);
            Invoke("StartReplaceFance", 0.6f);
            return true;
        }
        return false;
    }

    protected void OnReplaced()
    {
        Common.PlaySoundEffect("P002:1009");
        // Every fence's replaced event rechecks the whole list. With three fences, the hammer
        // stage starts on the third replacement.
        bool isAllReplaced = true;
        foreach (P002Fence fence in Fences)
        {
            isAllReplaced &= fence.IsReplaced;
        }
        if (isAllReplaced)
        {
            StartKnockNail();
        }
    }

    protected void OnHammer1Completed()
    {
        // The camera moves to the second framing, and nothing runs when it arrives.
        MoveCamera("CameraTransform2", () =>
        {
        });
    }

    protected void OnHammer2Completed()
    {
        // Integer Random.Range excludes its upper bound, so 0 and 1 each pick their sound half the
        // time.
        if (Random.Range(0, 2) == 0)
        {
            Common.PlaySoundEffect("P002:1013");
        }
        else
        {
            Common.PlaySoundEffect("P002:1014");
        }
        // The game completes only once the camera is back at its starting framing.
        MoveCamera("CameraBeginTransform", () =>
        {
            CompleteGame();
        });
    }

    protected void CleanRubbish()
    {
        // The scan covers the same names 0 to 9 as StartClearRubbish. Finding a single piece is
        // enough to leave the bin in place.
        bool exists = false;
        for (int i = 0; i < 10; i++)
        {
            GameObject o = GameObject.Find("sc_p002_rubbish_" + i);
            if (o != null)
            {
                exists = true;
                break;
            }
        }
        if (exists == false)
        {
            // A check still pending from another piece would slide the bin a second time.
            CancelInvoke("CleanRubbish");
            TweenParms parms = new TweenParms();
            // The bin slides 5 units along local z over 0.6 s, and the land stage starts when the
            // slide ends.
            parms.Prop("localPosition", Trashcan.gameObject.transform.localPosition + new Vector3(0, 0, 5));
            parms.Delay(0);
            parms.OnComplete(() =>
            {
                StartCleanLand();
            });
            HOTween.To(Trashcan.gameObject.transform, 0.6f, parms);
        }
    }

    protected void DisableRigidbody(GameObject go)
    {
        // Expects the Rigidbody that StartClearRubbish added. Freezing the body and making it
        // kinematic lets the drag move it directly.
        Rigidbody r = go.GetComponent<Rigidbody>();
        r.constraints = RigidbodyConstraints.FreezeAll;
        r.isKinematic = true;
        r.interpolation = RigidbodyInterpolation.None;
        r.collisionDetectionMode = CollisionDetectionMode.Discrete;
    }

    protected void EnableRigidbody(GameObject go)
    {
        // Reverses DisableRigidbody while keeping rotation frozen. Continuous dynamic detection
        // lets a falling piece register collisions that discrete checks could step past.
        Rigidbody r = go.GetComponent<Rigidbody>();
        r.constraints = RigidbodyConstraints.FreezeRotation;
        r.isKinematic = false;
        r.interpolation = RigidbodyInterpolation.Interpolate;
        r.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
    }

    protected void MoveCamera(string transformName, TweenDelegate.TweenCallback func, float delay = 0)
    {
        // Copies the named object's world position and rotation onto the main camera over 0.6 s
        // with a linear ease, after the given delay, then runs func.
        GameObject o = GameObject.Find(transformName);
        TweenParms parms = new TweenParms();
        parms.Prop("position", o.transform.position);
        parms.Prop("rotation", o.transform.rotation);
        parms.Ease(EaseType.Linear);
        parms.OnComplete(func);
        parms.Delay(delay);
        HOTween.To(Camera.main.transform, 0.6f, parms);
    }

    #region Clear Rubbish

    protected void StartClearRubbish()
    {
        if (mNeedClearRubbish)
        {
            mState = P002GameState.clearTheRubbish;
            mFingerPrompt = new FingerPromptObject();
            mArrowsPrompt = new ArrowsPromptObject();
            // The finger hint always starts at sc_p002_rubbish_2 and points, with a fixed offset,
            // to the bin's trigger.
            mFingerPrompt.ShowPromptObjectToObject(GameObject.Find("sc_p002_rubbish_2"), Trashcan.TriggerPoint, new Vector3(0.10f, -0.12f, 0), Vector3.zero);
            for (int i = 0; i < 10; i++)
            {
                GameObject o = GameObject.Find("sc_p002_rubbish_" + i);
                if (o != null)
                {
                    o.AddComponent<GameObjectShadow>();
                    DragObject drag = o.AddComponent<DragObject>();
                    drag.OnTouchBegin += OnRubbishTouchBegin;
                    drag.OnTouchEnd += OnRubbishTouchEnd;
                    drag.OnMoving += OnRubbishMoving;
                    drag.TouchEffectPositionBy = new Vector3(0, 0.1f, 0);
                    drag.TouchEffectScaleBy = Vector3.zero;
                    drag.TouchEffectRotationBy = Vector3.zero;
                    // Pieces fall under gravity but never rotate. The Enable and Disable helpers
                    // later toggle these same settings.
                    Rigidbody r = o.AddComponent<Rigidbody>();
                    r.freezeRotation = true;
                    r.useGravity = true;
                    r.interpolation = RigidbodyInterpolation.Interpolate;
                    r.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
                }
            }
        }
        else
        {
            // A skipped stage hands over directly to the next enabled stage, first land and then
            // fence. CompleteGame ends the chain.
            if (mNeedClearLand)
            {
                StartCleanLand();
            }
            else
            {
                if (mNeedReplaceFance)
                {
                    StartReplaceFance();
                } 
                else
                {
                    CompleteGame(1f);
                }
            }
        }
    }

    protected void HideClearRubbish()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject o = GameObject.Find("sc_p002_rubbish_" + i);
            if (o != null)
            {
                // GameObject.Find no longer returns deactivated pieces, so the later rubbish scans
                // skip them.
                o.SetActive(false);
            }
        }
        Trashcan.gameObject.SetActive(false);
    }
    #endregion

    #region Clean Land

    protected void StartCleanLand()
    {
        if (mNeedClearLand)
        {
            // The pie's drag handlers are subscribed only here, so dragging the pie does nothing
            // before this stage.
            RubCollider.SetActive(false);
            WaterPie.StopSprayWater();
            WaterPie.Enter();
            WaterPie.Item.OnTouchBegin += OnWaterPieTouchBegin;
            WaterPie.Item.OnTouchEnd += OnWaterPieTouchEnd;
            WaterPie.Item.OnMoving += OnWaterPieMoving;
        }
        else
        {
            if (mNeedReplaceFance)
            {
                StartReplaceFance();
            }
            else
            {
                CompleteGame(1f);
            }
        }
    }

    protected void HideCleanLand()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject o = GameObject.Find("sc_p002_dust_" + i);
            if (o != null)
            {
                o.SetActive(false);
            }
        }
    }
    #endregion

    #region Replace Fance

    protected void StartReplaceFance()
    {
        if (mNeedReplaceFance)
        {
            if (null != GameObject.Find("WaitForRemoveCollider"))
            {
                Destroy(GameObject.Find("WaitForRemoveCollider"));
            }
            RubCollider.SetActive(false);
            // The fence drag components are created only at this point.
            InitFence();
        }
        else
        {
            CompleteGame(1f);
        }
    }

    protected void HideReplaceFance()
    {
        GameObject o1 = GameObject.Find("sc_p002_fence_04");
        GameObject o2 = GameObject.Find("sc_p002_fence_04_1");
        // Each fence takes its correct target's scale, rotation and position, so it appears
        // already fixed. The hammers are then given their finished look as well.
        o1.transform.localScale = o2.transform.localScale;
        o1.transform.rotation = o2.transform.rotation;
        o1.transform.position = o2.transform.position;

        o1 = GameObject.Find("sc_p002_fence_03");
        o2 = GameObject.Find("sc_p002_fence_03_1");
        o1.transform.localScale = o2.transform.localScale;
        o1.transform.rotation = o2.transform.rotation;
        o1.transform.position = o2.transform.position;

        o1 = GameObject.Find("sc_p002_fence_02");
        o2 = GameObject.Find("sc_p002_fence_02_1");
        o1.transform.localScale = o2.transform.localScale;
        o1.transform.rotation = o2.transform.rotation;
        o1.transform.position = o2.transform.position;

        HideKnockNail();
    }

    #endregion

    #region nock nail

    protected void StartKnockNail()
    {
        if (null != GameObject.Find("WaitForRemoveCollider"))
        {
            Destroy(GameObject.Find("WaitForRemoveCollider"));
        }
        if (null != GameObject.Find("WaitForRemoveCollider1"))
        {
            Destroy(GameObject.Find("WaitForRemoveCollider1"));
        }
        RubCollider.SetActive(false);
        // The back collider is pushed 1.7 units along local z before the camera turns.
        BackCollider.transform.localPosition += new Vector3(0, 0, 1.7f);
        // The hammers are set up only after the camera, starting 1 s late, reaches the first
        // framing.
        MoveCamera("CameraTransform1", () =>
        {
            InitHammer();
        }, 1);
    }

    protected void HideKnockNail()
    {
        GameObject o1 = GameObject.Find("p002_hammer_01");
        GameObject o2 = GameObject.Find("hammer_position");
        // Hammer 1 is placed at its final spot, and the pasted__polySurface5 child of both hammers
        // is coloured white.
        o1.transform.position = o2.transform.position;
        o1.transform.localScale = o2.transform.localScale;
        o1.transform.rotation = o2.transform.rotation;
        o1 = WJUtils.FindGameObjectByNameInAllChildren(o1, "pasted__polySurface5");
        o1.renderer.material.color = Color.white;

        o1 = GameObject.Find("p002_hammer_02");
        o1 = WJUtils.FindGameObjectByNameInAllChildren(o1, "pasted__polySurface5");
        o1.renderer.material.color = Color.white;
    }

    #endregion

    protected bool CanDoByRandom()
    {
        // On the first run the UserData flag is false, so every stage plays. On later runs
        // Random.Range(0,100) yields 0 to 99, and 51 of those values are at most 50, so each stage
        // plays about 51% of the time.
        bool runned = (bool)Singleton<UserData>.Instance.GetValue("IsP002Runned", false);
        return runned ? (Random.Range(0, 100) <= 50) : true;
    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P002;
    }
}

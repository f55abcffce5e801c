/*
 * Runs a timed conveyor game where randomly chosen goods ride a belt and the player drags plants
 * onto the basket holding the same goods ID. The game starts from a title page and a ready
 * animation. It then runs a self-rescheduling tick that spawns goods and periodically raises the
 * belt speed. Goods that reach the end unhandled cost a heart. A selected item is scratched open,
 * which doubles the plant multiplier. The belt animator speed, the pause flag and the saved speed
 * are shared by pause, resume and every speed change. The run ends when the clock times out and
 * the result panel scores the baskets and the remaining hearts.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class P006Scene : PBase
{
    /// <summary>
    /// Key in the user data that records the item-scratch guide as done; CheckGuide stops showing
    /// that guide once it is true.
    /// </summary>
    public static string s_doCrazyItemGuide = "DoCrazyItemGuide";
    /// <summary>
    /// Key in the user data that records the closed-box guide as done.
    /// </summary>
    public static string s_doBoxmGuide = "DoBoxmGuide";

    public GameObject PlantRoot = null;
    public P006TitlePage TitlePage = null;
    public SkeletonAnimation ReadyAnimation = null;
    public UISprite BlackBackground = null;
    public P006Clock Clock = null;
    public P006HeartPanel HeartPanel = null;
    public P006SuccessedPanel SuccessedPanel = null;
    public P006CrazyModePanel CrazyPanel = null;
    public Scratch ScratchObject = null;
    public UISprite Miss = null;
    protected P006GameState mState = P006GameState.Ready;
    /// <summary>
    /// Plant picked up by the last touch begin; touch end and move both read it, so they rely on a
    /// touch begin having happened first.
    /// </summary>
    protected P006Plant mLastTouchPlant = null;
    protected Animator mTrack = null;
    protected ArrowsPromptObject mDropTips = null;
    protected List<P006Basket> mBaskets = new List<P006Basket>();
    protected bool mIsPause = false;
    /// <summary>
    /// Belt speed saved by PauseGoodsMove and restored by ResumeGoodsMove.
    /// </summary>
    protected float mOldTrackSpeed = 0;
    protected bool mIsOpenBloom = false;
    protected bool mIsBloomUpdate = false;
    protected Component mBloomComponent = null;
    protected System.Reflection.FieldInfo mBloomIntensity = null;
    protected FingerPromptObject mFingerPrompt = null;
    /// <summary>
    /// Weighted pool of goods IDs, where an ID appearing n times is n times as likely to be drawn
    /// by AddGoods.
    /// </summary>
    protected List<int> mGoodsRandList = new List<int>();
    /// <summary>
    /// Seconds left until the next speed-up; Update counts it down and OnTickBySecond refills it
    /// once it reaches zero.
    /// </summary>
    protected float mAccInterval = 0;
    /// <summary>
    /// Seconds since the last spawn tick, used by ResumeGoodsMove to shorten the first tick after a
    /// pause.
    /// </summary>
    protected float mTickDuration = 0;
    /// <summary>
    /// True while the finger prompt for scratching is shown; the first scratch drag clears it.
    /// </summary>
    protected bool mScraTipShowed = false;

    #region overwrite

    protected override void SuperAwake()
    {
        base.SuperAwake();
        InitBaskets();
        mDropTips = new ArrowsPromptObject();
    }
    
    private void Update()
    {
        if (mState == P006GameState.Start && mIsPause == false)
        {
            // Both counters only advance while the game runs unpaused, so time spent in a pause, a
            // guide or the title screen counts toward neither a speed-up nor the tick.
            mAccInterval -= Time.deltaTime;
            mTickDuration += Time.deltaTime;
        }
        
        if (mIsBloomUpdate && mBloomComponent != null && mBloomIntensity != null)
        {
            // 0.3 serves both as the target intensity when opening and as the per-frame easing
            // factor.
            const float t = 0.3f;
            var currentIntensity = (float)mBloomIntensity.GetValue(mBloomComponent);
            if (mIsOpenBloom)
            {
                // Opening closes 30% of the remaining gap each frame, for example 0 to 0.09 to
                // 0.153 to about 0.197, and stops once within 0.01 of 0.3.
                currentIntensity += (t - currentIntensity) * t;
                if (Mathf.Abs(currentIntensity - t) <= 0.01f)
                {
                    mIsBloomUpdate = false;
                }
            }
            else
            {
                // Closing keeps 70% each frame, for example 0.3 to 0.21 to 0.147, and stops at
                // 0.01 or below.
                currentIntensity *= 1 - t;
                if (currentIntensity <= 0.01f)
                {
                    mIsBloomUpdate = false;
                }
            }
            mBloomIntensity.SetValue(mBloomComponent, currentIntensity);
        }
    }

    private void Start()
    {
        mTrack = GameObject.Find("sc_machine_002_caterpillar").GetComponent<Animator>();
        // The belt stays still until StartGame sets its speed.
        mTrack.speed = 0;
        
        CrazyPanel.Leave(0);
        CrazyPanel.OnCrazyTimeOut += OnCrazyTimeOut;

        ScratchObject.IsEnable = false;

        // The bloom effect is found by component name and its intensity field by reflection, so if
        // either is absent, Update skips the bloom fade entirely.
        mBloomComponent = gameObject.GetComponent("Bloom");
        if (mBloomComponent != null)
        {
            mBloomIntensity = mBloomComponent.GetType().GetField("bloomIntensity");
        }

        mFingerPrompt = new FingerPromptObject();
        Invoke("ShowTitlePage", 0.5f);

        // The first speed-up countdown is loaded here, and OnTickBySecond reloads it after each
        // speed-up.
        mAccInterval = float.Parse(PropertiesTemplate.Tem("P006AccelerateInterval").Value);
        // Guide checks poll every half second for the whole lifetime of the scene, but CheckGuide
        // acts only in the running state.
        InvokeRepeating("CheckGuide", 0.5f, 0.5f);
    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P006;
    }
    
    protected override void DoTakeGameRewards(Vector3 rewardsPosWorld)
    {
        DataManager.DataCenter.Coins.AddCoins(SuccessedPanel.Rewards.ResultValue, rewardsPosWorld);
        base.DoTakeGameRewards(rewardsPosWorld);
    }

    #endregion

    #region logic

    protected void InitBaskets()
    {
        // The five basket IDs are dealt out without repeats, so no two found baskets share a goods
        // ID.
        List<int> basketGoodsIds = new List<int> { 1001, 1002, 1003, 1004, 1005 };
        foreach (var keyValuePair in P006GoodsTemplate.Dic())
        {
            // Each template entry adds its key as many times as its probability value.
            for (int i = 0; i < keyValuePair.Value.probability; ++i)
            {
                mGoodsRandList.Add(int.Parse(keyValuePair.Value.key));
            }
        }

        for (int i = 0; i < 5; ++i)
        {
            GameObject basketGo = GameObject.Find("basket_p006_0" + i);
            if (basketGo != null)
            {
                mBaskets.Add(basketGo.AddComponent<P006Basket>());
                int index = UnityEngine.Random.Range(0, basketGoodsIds.Count);
                mBaskets[mBaskets.Count - 1].GoodsID = basketGoodsIds[index];
                // The chosen basket goods get three times their probability in extra copies, on
                // top of any from the first loop. For example, probability 2 adds 6 more entries.
                for (int j = 0; j < P006GoodsTemplate.Tem(basketGoodsIds[index]).probability*3; ++j)
                {
                    mGoodsRandList.Add(basketGoodsIds[index]);
                }
                // If a basket object is not found, no ID is drawn for it, so its goods get no
                // extra weight.
                basketGoodsIds.RemoveAt(index);
            }
        }
    }
    //游戏开始		
    protected void ShowTitlePage()
    {
        WJAction.ActionShowDialog(TitlePage.gameObject, WJAction.DialogAnimationType.ScaleEaseBack);
        Common.PlaySoundEffect("Home:1011");
    }

    protected void OnTickBySecond()
    {
        if (mIsPause)
        {
            return;
        }

        // Resetting here lets ResumeGoodsMove measure how far into the current tick interval a
        // pause happened.
        mTickDuration = 0;
        if (mAccInterval <= 0)
        {
            // A speed-up raises the belt by a fixed step and restarts every item on the belt at
            // the new speed.
            mAccInterval = float.Parse(PropertiesTemplate.Tem("P006AccelerateInterval").Value);
            ResetGoodsSpeed(mTrack.speed + float.Parse(PropertiesTemplate.Tem("P006Accelerate").Value));
        }
        
        float distance, duration;
        GetDistanceAndDuration(out distance, out duration);
        // The next tick comes after a fifth of the time an item needs to cross the belt. For
        // example, a distance of 10 at speed 2 takes 5 s, giving a tick every 1 s. Returning early
        // while paused breaks the chain, and ResumeGoodsMove schedules it again.
        Invoke("OnTickBySecond", duration / 5);
        AddGoods();
    }

    protected void OnShowReadyAnimation()
    {
        Common.PlaySoundEffect("P006:1002");
        // Setting the animation name starts the ready animation, and its completion starts the
        // game.
        ReadyAnimation.AnimationName = "animation";
        ReadyAnimation.state.Complete += OnReadyAnimationCompleted;
    }

    protected void OnReadyAnimationCompleted(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Hiding the backdrop and starting the game only happen once the ready animation has
        // finished.
        HideBlackBackground(0);
        StartGame();
    }

    protected void OnTimeOver()
    {
        Common.PlaySoundEffect("P006:1012");
        CloseBloom();
        CompleteGameSuccessfully();
    }

    #endregion

    #region callback

    public void OnClickPlay()
    {
        TitlePage.Close();
        // Disabling Play keeps a second click from scheduling another ready animation.
        TitlePage.Play.enabled = false;
        Invoke("OnShowReadyAnimation", 0.3f);

        Common.PlaySoundEffect("Home:1008");
    }

    public void OnClickCancel()
    {
        Common.PlaySoundEffect("Home:1008");
        Common.OpenGame("Home");
        TitlePage.Cancel.enabled = false;
    }

    #endregion

    #region goods

    protected bool OnPlantTouchBegin(DragObject sender)
    {
        // The dragged goods are moved one unit toward the camera so they draw in front of the
        // belt.
        var v = (Camera.main.transform.position - sender.gameObject.transform.position).normalized;
        sender.transform.position += v;

        mLastTouchPlant = sender.gameObject.transform.parent.gameObject.GetComponent<P006Plant>();
        mLastTouchPlant.TakeGoods();

        // The arrow hint points at the basket whose ID matches the lifted plant, if there is one.
        foreach (var basket in mBaskets)//如果水果会获得增益
        {
            if (basket.GoodsID == mLastTouchPlant.GoodsId)
            {
                mDropTips.ShowPrompt(basket.TriggerPoint, 1);
                break;
            }
        }

        Common.PlaySoundEffect("P006:1003");
        return false;
    }

    protected bool OnPlantTouchEnd(DragObject sender)
    {
        // Returns the plant to the belt if the drag ends without reaching its basket.
        mLastTouchPlant.PutGoods();
        mDropTips.HidePrompt();
        return false;
    }

    protected bool OnPlantMoving(DragObject sender, Vector2 delta)
    {
        foreach (var basket in mBaskets)
        {
            var temp = basket;
            // The match test is done in screen pixels: within 120 pixels of a basket trigger and
            // with the same goods ID.
            float distance = ((Vector2) Camera.main.WorldToScreenPoint(temp.TriggerPoint.transform.position) -
                              (Vector2) Camera.main.WorldToScreenPoint(sender.gameObject.transform.position)).magnitude;
            if (distance < 120 && temp.GoodsID == mLastTouchPlant.GoodsId) //吃到水果
            {
                Common.PlaySoundEffect("P006:1004");

                // The dropped item is kept, since another one may be grabbed before the snap ends.
                P006Plant plant = mLastTouchPlant;
                plant.AsRigidbody(temp.TriggerPoint.transform.position,
                                            () =>
                                                {
                                                    // The IDs are compared again when the snap finishes.
                                                    // A match adds the plant's Number, which is the
                                                    // multiplier it spawned with, to the basket count;
                                                    // otherwise a heart is lost.
                                                    if (temp.GoodsID == plant.GoodsId)
                                                    {
                                                        temp.Count += plant.Number;
                                                    }
                                                    else
                                                    {
                                                        DropBlood(plant.GoodsTarget);
                                                    }
                                                });
                // Focus is released so the dropped plant stops following the finger.
                sender.RemoveEventFocus();
                mDropTips.HidePrompt();

                break;
            }
        }

        return false;
    }

    protected void OnPlantMoveOutSize(P006Goods sender)//水果移动出屏幕
    {
        bool loseHp = false;
        // A closed box is a loss whatever it holds.
        if (sender.GoodsBox != null && !sender.IsBoxOpened)//箱子
        {
            loseHp = true;
        }
        else//检查是否丢失
        {
            // Open goods are only a loss if some basket wanted them; goods with no matching basket
            // leave the belt freely.
            foreach (var basket in mBaskets)
            {
                if (basket.GoodsID == sender.GoodsId)//丢失了
                {
                    loseHp = true;
                    break;
                }
            }
        }

        if (loseHp)
        {
            DropBlood(sender.gameObject);
        }
    }

    protected void OnBombMoveOutSize(P006Goods sender)
    {
        if (sender.GoodsBox != null && !sender.IsBoxOpened)
        {
        }
    }

    protected void OnTriggerBomb()
    {
    }

    protected void OnCrazyItemMoveOutSize(P006Goods sender)
    {
        // Unlike plants, an item that leaves the belt only costs a heart while its box is still
        // closed.
        if (sender.GoodsBox != null && !sender.IsBoxOpened)//箱子
        {
            DropBlood(sender.gameObject);
        }
    }

    protected void OnCrazyItemSelectBegin(GameObject sender)
    {
        GameObject goBackGround = GameObject.Find("BackGround");
        // The enabled background collider and the darkened backdrop sit behind the selected item
        // while the belt is paused for scratching.
        goBackGround.GetComponent<BoxCollider>().enabled = true;
        var tp = new TweenParms();
        tp.Prop("color", new Color(0, 0, 0, 0.4f));
        tp.Delay(0.3f);
        HOTween.To(goBackGround.renderer.material, 0.6f, tp);
        PauseGoodsMove();

        Common.PlaySoundEffect("P006:1003");

        // Selecting an item completes its guide, and if that guide is on screen, it is closed and
        // play returns to the running state.
        Singleton<UserData>.Instance.SetValue(s_doCrazyItemGuide, true);
        if (mState == P006GameState.Guide)
        {
            mGameGuide.Hide(0.0f);
            mState = P006GameState.Start;
        }
        
        // A pending resume from the box guide is dropped so it cannot restart the belt while the
        // item is being scratched.
        CancelInvoke("ResumeGame");

        ScratchObject.IsEnable = true;

        // The current touch is handed to the scratch surface, so the same finger drag continues as
        // scratching.
        UICamera.currentTouch.dragged = ScratchObject.gameObject;

        // These handlers stay attached until OnBoxBroken removes them.
        ScratchObject.OnScratchDragMoving += OnScratchDragMoving;
        ScratchObject.OnTriggerHit += OnTriggerHit;
        ScratchObject.OnScratchDragBegin += OnScratchDragBegin;
    }

    protected void OnCrazyItemSelectEnd(GameObject sender)
    {
        sender.GetComponent<P006BoxItem>().OnBroken += OnBoxBroken;

        ScratchObject.IsEnable = true;
        // Scratch hits are only applied to this item.
        ScratchObject.HitTarget = sender;

        mScraTipShowed = true;
        mFingerPrompt.ShowPromptObjectWithDirector(sender, new Vector3(1.2f, 0, 0), new Vector3(-0.5f, -0.5f, 0), 1);
        // The scratch surface follows the finger prompt so the hint draws a stroke until the
        // player drags.
        ScratchObject.Follow2DObject(mFingerPrompt.PromptIcon, new Vector2(-0.04f, 0.08f));

        OpenTheMultiTouch();
    }

    protected void OnBoxBroken(P006BoxItem sender)
    {
        // Teardown mirrors the setup in OnCrazyItemSelectBegin and OnCrazyItemSelectEnd. The
        // scratch surface is cleared and unhooked, and the physics parts are removed so the box
        // can be tweened freely.
        CloseTheMultiTouch();

        ScratchObject.Clear();
        ScratchObject.IsEnable = false;
        ScratchObject.HitTarget = null;

        ScratchObject.OnScratchDragMoving -= OnScratchDragMoving;
        ScratchObject.OnTriggerHit -= OnTriggerHit;
        ScratchObject.OnScratchDragBegin -= OnScratchDragBegin;

        Destroy(sender.GetComponent<SpringJoint>());
        Destroy(sender.GetComponent<Rigidbody>());

        GameObject goBackGround = GameObject.Find("BackGround");

        //开发光
        OpenBloom();

        var tp = new TweenParms();
        tp.Prop("localRotation", Vector3.zero);
        HOTween.To(sender.transform, 0.3f, tp);

        tp = new TweenParms();
        tp.Prop("color", new Color(0f, 0f, 0f, 0.0f));
        // After the backdrop fades out, the box flies to a point 50 pixels below the item panel at
        // depth 15. Its star then fades while the box grows to 1.5 times its size.
        tp.OnComplete(() =>
                      {
                          Vector3 screenPoint = UICamera.mainCamera.WorldToScreenPoint(CrazyPanel.transform.position);
                          screenPoint.z = 15;
                          screenPoint.y -= 50;
                          tp = new TweenParms();
                          tp.Prop("position", Camera.main.ScreenToWorldPoint(screenPoint));
                          tp.OnComplete(() =>
                                        {
                                            GameObject starGo = WJUtils.FindGameObjectByName(sender.Star, "polySurface101");
                                            starGo.renderer.material.shader = Shader.Find("Transparent/VertexLit");
                                            tp = new TweenParms();
                                            tp.Prop("color", new Color(1f, 1f, 1f, 0f));
                                            tp.Delay(0.3f);
                                            HOTween.To(starGo.renderer.material, 0.3f, tp);
                                            Common.PlaySoundEffect("P006:1011");
                                            tp = new TweenParms();
                                            tp.Prop("localScale", Vector3.one*1.5f);
                                            tp.OnComplete(() =>
                                                              {
                                                                  // Only at the end of the chain is the multiplier
                                                                  // doubled, for example 1 to 2 to 4 over successive
                                                                  // items. Play resumes one second later.
                                                                  CrazyPanel.Multiple *= 2;
                                                                  CrazyPanel.Enter();
                                                                  Destroy(sender.gameObject, 0.1f);
                                                                  Invoke("ResumeGame", 1);
                                                              });
                                            tp.Delay(0.3f);
                                            HOTween.To(sender.transform, 0.3f, tp);
                                            ;
                                        });
                          HOTween.To(sender.transform, 0.15f, tp);
                          ;
                      });
        tp.Delay(0);
        HOTween.To(goBackGround.renderer.material, 0.6f, tp);
    }

    protected void ResumeGame()
    {
        GameObject goBackGround = GameObject.Find("BackGround");
        goBackGround.GetComponent<BoxCollider>().enabled = false;

        ResumeGoodsMove();

        // The item panel is kept visible whenever a multiplier above 1 is active.
        if (CrazyPanel.Multiple > 1)
        {
            if (!CrazyPanel.enabled)
            {
                CrazyPanel.Enter();
            }
        }

        // Plants already on the belt are updated to the current multiplier, so they score the same
        // as newly spawned ones.
        for (int i = 0; i < PlantRoot.transform.childCount; i++)
        {
            var temp = PlantRoot.transform.GetChild(i).GetComponent<P006Goods>();
            if (temp != null && P006GoodsTemplate.Tem(temp.GoodsId).Type == "plant")
            {
                temp.Number = CrazyPanel.Multiple;
            }
        }
    }

    protected void OnClickGoodsBox(P006Goods sender)
    {
        // Clicking a box completes its guide; if the guide is showing, play resumes one second
        // after the guide closes.
        Singleton<UserData>.Instance.SetValue(s_doBoxmGuide, true);
        if (mState == P006GameState.Guide)
        {
            mGameGuide.Hide(0.0f);
            Invoke("ResumeGame", 1);
            mState = P006GameState.Start;
        }
    }

    protected void OnCrazyTimeOut()
    {
        CloseBloom();
    }
    #endregion

    #region Scratch

    protected void OnTriggerHit(Vector2 force, Vector2 hitPoint, GameObject hitGo)
    {
        RaycastHit hit;
        WJUtils.IsScreenPointHitGameObject(hitPoint, hitGo, out hit);
        var rigidBody = hitGo.GetComponent<Rigidbody>();
        // The swipe is applied as a push at the hit point, scaled by 10.
        rigidBody.AddForceAtPosition(force * 10, hit.point);

        if (force.magnitude > 0.05f)
        {
            // A strong enough swipe is turned by a random angle between -20 and 20 degrees so the
            // scratch marks vary.
            Matrix4x4 rotation = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 40f) - 20f)), Vector3.one);
            force = rotation.MultiplyVector(force);
            // The hit point is converted to 0 to 1 screen coordinates, and the mark runs from one
            // side of it to the other along the swipe.
            Vector2 uv = new Vector2(hitPoint.x/Screen.width, hitPoint.y/Screen.height);
            ScratchObject.AddScratch(uv - force, uv + force);
            hitGo.GetComponent<P006BoxItem>().Hit();

            // Random.Range with integers excludes the upper bound, so this picks among sounds 1 to
            // 4, and it skips the one picked if it is still playing.
            string snd = "P006:1009_" + Random.Range(1, 5);
            if (!Common.IsPlaySoundEffect(snd))
            {
                Common.PlaySoundEffect(snd);
            }
        }
    }

    protected void OnScratchDragMoving(Scratch sender, Vector2 force)
    {
        if (force.magnitude > 0.08f)
        {
            // Picks among sounds 1 to 5 and plays the one picked only if it is not already
            // playing.
            string snd = "P006:1008_" + Random.Range(1, 6);
            if (!Common.IsPlaySoundEffect(snd))
            {
                Common.PlaySoundEffect(snd);
            }
        }

        // The first real drag removes the prompt and its follow stroke, and clears the marks the
        // prompt drew.
        if (mScraTipShowed)
        {
            mScraTipShowed = false;
            ScratchObject.Follow2DObject(null);
            mFingerPrompt.HidePrompt();
            ScratchObject.Clear();
        }
    }

    protected void OnScratchDragBegin(Scratch sender)
    {
        Color[] selectedColors = new Color[3];
        selectedColors[0] = new Color(1, 0.19f, 1, 0.8f);
        selectedColors[1] = new Color(1, 0.5f, 0, 0.8f);
        selectedColors[2] = new Color(0, 0.8f, 1, 0.8f);
        // Each drag picks one of three colors for both ends of its stroke.
        int index = Random.Range(0, 3);
        sender.TopColor = selectedColors[index];
        sender.BottomColor = selectedColors[index];

        if (mScraTipShowed)
        {
            ScratchObject.Follow2DObject(null);
            mFingerPrompt.HidePrompt();
            mScraTipShowed = false;
            ScratchObject.Clear();
        }
    }

    #endregion

    #region public

    protected void AddGoods() 
    {
        // The base pick is weighted by how many times each ID appears in the pool.
        int goodsId = mGoodsRandList[Random.Range(0, mGoodsRandList.Count)];
        string type = P006GoodsTemplate.Tem(goodsId).Type;

        P006Goods p006Goods = null;
        int numCrazyItem = 0;
        // The loop counts the items already on the belt so that more of them make another item
        // less likely.
        for (int i = 0; i < PlantRoot.transform.childCount; i++)
        {
            p006Goods = PlantRoot.transform.GetChild(i).GetComponent<P006Goods>();
            if (p006Goods != null && P006GoodsTemplate.Tem(p006Goods.GoodsId).Type == "item")
            {
                numCrazyItem++;
            }
        }
        // An item is kept with a chance of 1 in (multiplier + items on the belt). For example, a
        // multiplier of 2 with one item on screen keeps it 1 time in 3; otherwise a plant is drawn
        // from the pool's plant entries, which keep their weights.
        if (type == "item" && Random.Range(0, CrazyPanel.Multiple + numCrazyItem) != 0)
        {
            List<int> plantList = new List<int>();
            for (int i = 0; i < mGoodsRandList.Count; ++i)
            {
                type = P006GoodsTemplate.Tem(mGoodsRandList[i]).Type;
                if (type == "plant")
                {
                    plantList.Add(mGoodsRandList[i]);
                }
            }
            goodsId = plantList[Random.Range(0, plantList.Count)];
            type = P006GoodsTemplate.Tem(goodsId).Type;
        }

        switch (type)
        {
            case "plant":
                {
                    p006Goods = P006Plant.GeneratePlant(goodsId, PlantRoot.transform, 0.3f);
                    DragObject dragObject = p006Goods.GoodsTarget.GetComponent<DragObject>();
                    dragObject.OnTouchBegin += OnPlantTouchBegin;
                    dragObject.OnTouchEnd += OnPlantTouchEnd;
                    dragObject.OnMoving += OnPlantMoving;
                    dragObject.NoTouchEffect = true;
                    p006Goods.OnGoodsMoveOut += OnPlantMoveOutSize;
                    // A new plant scores the current multiplier when it lands in its basket.
                    p006Goods.Number = CrazyPanel.Multiple;
                    break;
                }
            case "bomb":
                {
                    p006Goods = P006Bomb.GenerateBomb(goodsId, PlantRoot.transform, 0.2f);
                    p006Goods.OnGoodsMoveOut += OnBombMoveOutSize;
                    ((P006Bomb) p006Goods).OnTriggerBomb += OnTriggerBomb;
                    break;
                }
            case "item":
                {
                    p006Goods = P006CrazyItem.GenerateItem(goodsId, PlantRoot.transform, 0.3f);
                    p006Goods.OnGoodsMoveOut += OnCrazyItemMoveOutSize;
                    (p006Goods as P006CrazyItem).OnSelectedItemBegin += OnCrazyItemSelectBegin;
                    (p006Goods as P006CrazyItem).OnSelectedItemEnd += OnCrazyItemSelectEnd;
                    break;
                }
        }

        if (p006Goods != null)
        {
            p006Goods.OnClickGoodsBox += OnClickGoodsBox;
            float distance, duration;
            GetDistanceAndDuration(out distance, out duration);
            // Every new item gets the full belt distance and the crossing time at the current
            // speed.
            p006Goods.StartRun(duration, distance);
        }
    }

    protected void CheckGuide()
    {
        if (mState == P006GameState.Start && mIsPause == false)
        {
            // The scan runs only while at least one of the two guides is unfinished.
            if (!(bool)Singleton<UserData>.Instance.GetValue(s_doCrazyItemGuide, false) ||
                !(bool)Singleton<UserData>.Instance.GetValue(s_doBoxmGuide, false))
            {
                for (int i = 0; i < PlantRoot.transform.childCount; i++)
                {
                    var temp = PlantRoot.transform.GetChild(i).GetComponent<P006Goods>();
                    if (temp != null)
                    {
                        // Only goods past 3 units along the belt qualify. The first qualifying
                        // item gets the box guide if it is a closed box, or the item guide if it
                        // is an item that is open or has no box.
                        if (temp.transform.localPosition.x > 3)
                        {
                            if ((temp.GoodsBox != null && !temp.IsBoxOpened && !(bool)Singleton<UserData>.Instance.GetValue(s_doBoxmGuide, false))
                                || ((temp.GoodsBox != null && temp.IsBoxOpened || temp.GoodsBox == null) && 
                                    (P006GoodsTemplate.Tem(temp.GoodsId).Type == "item" && !(bool)Singleton<UserData>.Instance.GetValue(s_doCrazyItemGuide, false))))
                            {
                                ShowGuide(temp);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    protected void ShowGuide(P006Goods goods)
    {
        PauseGoodsMove();
        // The background handler is detached before the guide is shown.
        mGameGuide.OnTouchBackground -= OnTouchGuideBackground;
        mGameGuide.HideTalkPanelImmediately();
        mGameGuide.MaskMoveToOutside();
        mGameGuide.Show();
        mGameGuide.MaskMoveTo(goods.transform.position + new Vector3(0, 0.2f, 0), Vector3.one, 0.3f);
        mGameGuide.ShowHandClickPrompt(0.3f);
        // The Guide state stops CheckGuide polling and stops DropBlood from costing hearts until
        // an item or box click returns to Start.
        mState = P006GameState.Guide;
    }

    protected void GetDistanceAndDuration(out float distance, out float duration)
    {
        // Speed is belt speed times a configured factor, and duration is the configured distance
        // over that speed.
        float speed = mTrack.speed * float.Parse(PropertiesTemplate.Tem("P006Speed").Value);
        distance = float.Parse(PropertiesTemplate.Tem("P006GoodsMoveDistance").Value);
        duration = distance / speed;
    }

    protected void ResetGoodsSpeed(float newTrackSpeed)
    {
        mTrack.speed = newTrackSpeed;

        for (int i = 0; i < PlantRoot.transform.childCount; i++)
        {
            var temp = PlantRoot.transform.GetChild(i).GetComponent<P006Goods>();
            if (temp != null)
            {
                HOTween.Kill(temp.transform);
                float speed = mTrack.speed * float.Parse(PropertiesTemplate.Tem("P006Speed").Value);
                // Each item restarts with only its remaining distance, so it keeps its place. For
                // example, a total of 10 with x at 4 leaves 6, which takes 2 s at speed 3.
                float distance = float.Parse(PropertiesTemplate.Tem("P006GoodsMoveDistance").Value) - temp.gameObject.transform.localPosition.x;
                float duration = distance / speed;
                temp.StartRun(duration, distance);
            }
        }
    }

    protected void PauseGoodsMove()
    {
        // The pending tick is cancelled even when already paused, so no spawn can happen during a
        // pause.
        CancelInvoke("OnTickBySecond");

        if (mIsPause)
        {
            return;
        }

        CrazyPanel.Leave(0.6f);
        Clock.Leave(0);
        HeartPanel.Leave(0);

        Clock.enabled = false;
        
        // The current speed is saved only on the first pause, because the guard above keeps a
        // repeat call from saving 0.
        mOldTrackSpeed = mTrack.speed;
        mTrack.speed = 0;
        mIsPause = true;
        for (int i = 0; i < PlantRoot.transform.childCount; i++)
        {
            var temp = PlantRoot.transform.GetChild(i).GetComponent<P006Goods>();
            if (temp != null)
            {
                HOTween.Kill(temp.transform);
            }
        }
    }

    protected void ResumeGoodsMove()
    {
        if (!mIsPause) return;

        Clock.enabled = true;
        
        mIsPause = false;
        Clock.Enter();
        HeartPanel.Enter();
        ResetGoodsSpeed(mOldTrackSpeed);
        float distance, duration;
        GetDistanceAndDuration(out distance, out duration);
        duration /= 5;
        // The first tick after resuming makes up for time already spent in the interval. For
        // example, a 1 s interval with 0.4 s elapsed waits 0.6 s, and never less than 0.
        duration = Mathf.Max(duration - mTickDuration, 0);
        Invoke("OnTickBySecond", duration);
    }

    protected void ShowMiss()
    {
        // Earlier tweens are killed so that rapid misses restart the pop-in from the beginning.
        HOTween.Kill(Miss.transform);
        Miss.transform.localScale = Vector3.one * 0.01f;
        Miss.color = new Color(1, 1, 1, 0);
        TweenParms tp = new TweenParms();
        tp.Prop("color", new Color(1, 1, 1, 1));
        HOTween.To(Miss, 0.1f, tp);
        tp = new TweenParms();
        tp.Prop("localScale", Vector3.one);
        // The marker scales up in 0.1 s, holds for 0.3 s, shrinks, and then turns transparent.
        tp.OnComplete(() =>
                          {
                              tp = new TweenParms();
                              tp.Prop("localScale", new Vector3(0.001f, 0.001f, 1));
                              tp.Delay(0.3f);
                              tp.OnComplete(() =>
                                                {
                                                    Miss.color = new Color(1, 1, 1, 0);
                                                });
                              HOTween.To(Miss.transform, 0.1f, tp);
                          });
        HOTween.To(Miss.transform, 0.1f, tp);
    }

    protected void DropBlood(GameObject target)
    {
        // Losses count only in the running state, so misses during a guide or after the end are
        // ignored.
        if (mState == P006GameState.Start)
        {
            ShowMiss();
            HeartPanel.DropBlood(target);
            Common.PlaySoundEffect("P006:1007");
        }
    }

    protected void HideBlackBackground(float delay)
    {
        HOTween.Kill(BlackBackground);
        TweenParms tp = new TweenParms();
        tp.Prop("alpha", 0.01f);
        // The backdrop is deactivated once it has faded to near transparent.
        tp.OnComplete(() => { BlackBackground.gameObject.SetActive(false); });
        tp.Delay(delay);
        HOTween.To(BlackBackground, 0.2f, tp);
    }

    protected void ShowBlackBackground(float delay)
    {
        HOTween.Kill(BlackBackground);
        // The backdrop is activated before its fade-in so the tween is visible.
        BlackBackground.gameObject.SetActive(true);
        TweenParms tp = new TweenParms();
        tp.Prop("alpha", 0.4f);
        tp.Delay(delay);
        HOTween.To(BlackBackground, 0.3f, tp);
    }

    protected void StartGame()
    {
        HeartPanel.Enter();
        Clock.Enter();
        Clock.OnTimeOver += OnTimeOver;
        mState = P006GameState.Start;

        Clock.CountDownTime = float.Parse(PropertiesTemplate.Tem("P006GameDuration").Value);
        // The starting belt speed comes from the speed mode chosen on the title page.
        mTrack.speed = P006SpeedTemplate.Tem(TitlePage.SpeedMode.ToString()).TrackAnimationSpeed;

        // The first tick spawns an item immediately and starts the spawn chain.
        OnTickBySecond();
        ScratchObject.IsEnable = false;
    }

    protected void CompleteGameSuccessfully()
    {
        mState = P006GameState.Successfully;
        // Stops spawning, the track and the goods behind the result screen.
        PauseGoodsMove();
        Clock.enabled = false;
        SuccessedPanel.gameObject.SetActive(true);
        SuccessedPanel.Ani.speed = 1;

        ShowBlackBackground(0);

        CrazyPanel.Leave(0);
        
        Common.PlaySoundEffect("Home:1011");

        // The score is the sum of all basket counts. For example, 10 caught with 3 hearts left
        // gives 50 + 40 + 105 = 195 for the first value and 80 + 150 = 230 for the second.
        int score = 0;
        foreach (var basket in mBaskets)
        {
            score += basket.Count;
        }
        SuccessedPanel.ShowResult(0.5f, HeartPanel.HeartCount, 50 + score*4 + 35*(HeartPanel.HeartCount), score*8 + (HeartPanel.HeartCount) * 50);
        SuccessedPanel.OnShowed += OnShowGameSuccessOver;
        Common.PlaySoundEffect("P006:1013");
    }

    protected void OnShowGameSuccessOver()
    {
        CompleteGame();
    }


    protected void OpenBloom()
    {
        // The bloom methods only set flags, and Update then eases the intensity frame by frame
        // until it settles.
        mIsBloomUpdate = true;
        mIsOpenBloom = true;
    }

    protected void CloseBloom()
    {
        mIsBloomUpdate = true;
        mIsOpenBloom = false;
    }

    #endregion
}

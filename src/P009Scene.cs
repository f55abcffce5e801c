/*
 * Runs a bread-making mini game as a chain of states, with animation, tween and Invoke callbacks
 * moving it from one state to the next. Start either shows a bread-type dialog or reads the type
 * from the scene parameter. InitBreadFood then picks a random recipe, fills the food panel and
 * scatters foods on the desk. The player opens the machine door and drags the required foods onto
 * it. When every count is full, GotoMakeBreadStatus moves the camera to the fire, where dragging
 * all firewood onto the flame starts a timed baking loop. The door then opens again, and its
 * animation-complete callback finishes the game and grants the recipe's coins and goods.
 */
using Holoville.HOTween;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 做面包小游戏。
public class P009Scene : PBase
{
    public GameObject SelectBreadDialog;
    public GameObject FoodPanel;
    public GameObject FoodDesk;

    private FingerClickPromptObject m_promptDoorTipHand;
    private FingerPromptObject m_promptFireTipMoveHand;
    private ArrowsPromptObject m_promptDoorTipArrow;

    /// <summary>
    /// Current phase; each handler checks it, so input that arrives in the wrong phase is ignored.
    /// </summary>
    private GameStatus m_gameStatus;

    private GameObject m_machine;
    private GameObject m_breadBox;
    private GameObject m_bread;

    private GameObject m_door;
    private GameObject m_fire;
    /// <summary>
    /// Both flags are shared by the food and firewood drag handlers and are reset on every touch
    /// begin. m_stopDragFlag short-circuits later moving callbacks once a drop has been handled.
    /// m_dragFlagComplete tells the touch-end handler that the dragged object was consumed.
    /// </summary>
    private bool m_stopDragFlag;
    private bool m_dragFlagComplete;
    private int m_selectedBreadType = 1;
    private P009BreadTemplate m_breadTemplate;
    /// <summary>
    /// Local position of the bread box before it is moved into the machine; the finish tween
    /// returns it there.
    /// </summary>
    private Vector3 m_breadBoxPos;
    private List<FoodInfo> m_foodInfoList = new List<FoodInfo>();

    private static Vector3 BREADBOX_POS_IN_MACHINE = new Vector3(0.0774176f, 0.6557437f, -0.1680188f);
    /// <summary>
    /// Each name must match a child of FoodDesk, a public int field of P009BreadTemplate and a key
    /// of P009BreadFoodTemplate, because all three are looked up by this string.
    /// </summary>
    private static string[] FOOD_NAMES = new string[] { "Flour", "Egg", "BlueBerries", "Cream", "Jam", "Milk", "Strawberry" };

    protected override void SuperAwake()
    {
        base.SuperAwake();

        m_gameStatus = GameStatus.None;

        m_machine = GameObject.Find("Art/sc_dynamic/sc_machine_001/sc_machine_001");
        // Animation-complete notifications of every machine animation go to
        // OnMachineAnimationComplete, which tells them apart only by m_gameStatus.
        WJAnimationEventDelegate aed = m_machine.AddComponent<WJAnimationEventDelegate>();
        aed.EventTarget = gameObject;
        aed.OnAnyAnimationCompleteMethod = "OnMachineAnimationComplete";

        m_breadBox = GameObject.Find("Art/sc_dynamic/sc_machine_001").transform.Find("sc_machine_001_bread").gameObject;

        m_door = GameObject.Find("Art/sc_dynamic/sc_machine_001/sc_machine_001/door");
        WJNGUIEventDelegate ned = m_door.AddComponent<WJNGUIEventDelegate>();
        ned.EventTarget = gameObject;
        ned.OnClickMethod = "OnDoorClick";

        m_fire = GameObject.Find("Art/sc_dynamic/sc_machine_001/sc_machine_001/fire");

        InitFoodDesk();
        // Drag colliders stay off until GotoMakeBreadStatus turns them on for the firewood phase.
        SetDragColliderEnabled(false);
    }

    private void Start()
    {
        // A non-empty scene parameter skips the dialog and uses the parameter as the bread type.
        // It is cleared afterwards, so a later load with no new parameter shows the dialog.
        if (string.IsNullOrEmpty(PBase.SceneParam))
        {
            Invoke("ShowSelectBreadDialog", 0.5f);
        }
        else
        {
            m_selectedBreadType = int.Parse(SceneParam);
            InitBreadFood();
        }
        PBase.SceneParam = string.Empty;
    }

    // 初始化食物
    private void InitFoodDesk()
    {
        Transform trans = FoodDesk.transform;
        foreach (string foodName in FOOD_NAMES)
        {
            Transform food = trans.Find(foodName);
            foreach (Transform tr in food)
            {
                // Only children whose name begins with the food name become draggable.
                // OnFoodMoving later relies on the part of the name before '_' to find the food's
                // FoodInfo.
                if (tr.name.StartsWith(foodName))
                {
                    DragObject drag = tr.gameObject.AddComponent<DragObject>();
                    drag.TouchIncreaseZorder = 10;
                    drag.OnTouchBegin += OnFoodTouchBegin;
                    drag.OnTouchEnd += OnFoodTouchEnd;
                    drag.OnMoving += OnFoodMoving;
                }
            }
        }
    }

    private void InitBreadFood() 
    {
        // 随机获取一种面包，确定面包种类和数量
        List<P009BreadTemplate> listTemplates = P009BreadTemplate.Lis(m_selectedBreadType.ToString());
        // Picks one recipe at random from all templates listed for the selected bread type.
        m_breadTemplate = listTemplates[WJUtils.RandomInt(listTemplates.Count)];

        List<string> useFoods = new List<string>();
        // 放入一种面包，显示数量
        Transform panel = FoodPanel.transform;
        var type = typeof(P009BreadTemplate);
        foreach (string foodName in FOOD_NAMES)
        {
            // Each food's required count is read by reflection from the field of the same name, so
            // the field must exist and hold an int. Foods with a count of 0 are skipped.
            var f = type.GetField(foodName); 
            int count = (int)f.GetValue(m_breadTemplate);   //反射
            if (count==0)
                continue;

            FoodInfo info = new FoodInfo();
            info.FoodName = foodName;
            info.NeedCount = count;
            info.Count = 0;

            m_foodInfoList.Add(info);
            useFoods.Add(foodName);

            P009BreadFoodTemplate foodTemplate = P009BreadFoodTemplate.Tem(foodName);
            string imageFileName = foodTemplate.SpriteName;
            // Panel slots are numbered by how many foods have been added so far. With Flour=2,
            // Egg=0, BlueBerries=1 and Cream=3, Flour goes to SpriteFood1 ("0/2"), BlueBerries to
            // slot 2 ("0/1") and Cream to slot 3 ("0/3"), after which the loop stops.
            UISprite sprite = panel.Find("SpriteFood" + m_foodInfoList.Count).GetComponent<UISprite>();
            sprite.spriteName = imageFileName;
            sprite.MakePixelPerfect();

            UILabel label = panel.Find("LabelFood" + m_foodInfoList.Count).GetComponent<UILabel>();
            label.text = "0/" + count;

            if (m_foodInfoList.Count == 3)
                break;
        }

        // 面板滑入屏幕
        Vector3 pos = FoodPanel.transform.localPosition;
        pos.x = 0.0f;
        HOTween.To(FoodPanel.transform, 0.3f, "localPosition", pos);

        // 存余下的食物,补足数量.
        foreach (string foodName in FOOD_NAMES)
        {
            // The desk list is padded in FOOD_NAMES order with foods the recipe does not need,
            // until five are listed. In the example above, Egg and Jam are added after Flour,
            // BlueBerries and Cream.
            if (!useFoods.Contains(foodName))
            {
                useFoods.Add(foodName);
                if (useFoods.Count == 5)
                    break;
            }
        }

        // 把数组混乱
        useFoods.Sort(SortStringRandom);

        // 食物放到桌子上的备选位置
        Transform foodDesk = FoodDesk.transform;
        // The five listed foods are moved to Point1 through Point5 in shuffled order. Foods not in
        // the list are not moved here.
        for (int i = 0; i < useFoods.Count; i++)
        {
            string foodName = useFoods[i];

            Transform food = foodDesk.Find(foodName);
            Transform foodPos = foodDesk.Find("Point" + (i + 1));
            food.localPosition = foodPos.localPosition;
        }

        // 引导开门
        ShowDoorTipHand(true);
        m_gameStatus = GameStatus.WaitOpenDoor;
    }

    private static int SortStringRandom(string str1, string str2)
    {
        // The comparer ignores both strings and compares a random number from
        // WJUtils.RandomInt(100) with 50, so List.Sort orders the foods by chance.
        return WJUtils.RandomInt(100).CompareTo(50);
    }

    // 初始化木材
    private void InitFireWood()
    {
        Transform trans = GameObject.Find("Art/sc_dynamic/sc_firewood").transform;
        foreach (Transform tr in trans)
        {
            DragObject drag = tr.gameObject.AddComponent<DragObject>();
            // Lifts each log slightly when touched, with no rotation or scale effect.
            drag.TouchEffectPositionBy = new Vector3(0.0f, 0.2f, 0.0f);
            drag.TouchEffectRotationBy = Vector3.zero;
            drag.TouchEffectScaleBy = Vector3.zero;
            drag.OnMoving += OnFireWoodMoving;
            drag.OnTouchBegin += OnFireWoodTouchBegin;
            drag.OnTouchEnd += OnFireWoodTouchEnd;
        }
    }

    protected override void OnGobackClick()
    {
        // While the guide is waiting for the car task, the back button shows the guide message
        // instead of leaving the scene.
        if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sWaitCarTask)
        {
            MessageBoxDialog.ShowMessage(GameGuideTemplate.Tem("P009", "1").Text);
        }
        else
        {
            base.OnGobackClick();
        }
    }

    private void ShowSelectBreadDialog()
    {
        SelectBreadDialog.SetActive(true);
        Common.PlaySoundEffect("Home:1011");
        GameObject container = SelectBreadDialog.transform.Find("Content").gameObject;
        WJAction.ActionShowDialog(container, WJAction.DialogAnimationType.ScaleEaseBack, delegate(GameObject go)
        {
            // In the guide phase, the mask and a click hand point at ButtonBread1 once the dialog
            // has finished appearing.
            if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sWaitCarTask)
            {
                Vector3 wpos = go.transform.Find("ButtonBread1").position;
                GameGuide.InitAndShow().MaskMoveToNgui(wpos, Vector3.one, 0.5f);
                GameGuide.Current.ShowHandClickPrompt(0.0f);
            }
        });
    }

    private void HideSelectBreadDialog()
    {
        GameObject container = SelectBreadDialog.transform.Find("Content").gameObject;
        WJAction.ActionHideDialog(container, WJAction.DialogAnimationType.ScaleEaseBack, delegate(GameObject go)
        {
            SelectBreadDialog.SetActive(false);
            // Recipe setup starts only after the dialog's hide animation ends, plus a 0.2 s delay.
            Invoke("InitBreadFood", 0.2f);
        });
    }

    private void ShowDoorTipHand(bool visible)
    {
        // Each prompt object is created on first use and reused after that, so hiding it before it
        // was ever shown still works.
        if (m_promptDoorTipHand == null)
        {
            m_promptDoorTipHand = new FingerClickPromptObject();
        }
        if (visible)
        {
            m_promptDoorTipHand.ShowPrompt(m_door, new Vector3(50.0f, -50.0f, 0.0f));
        }
        else
        {
            m_promptDoorTipHand.HidePrompt();
        }
    }

    private void ShowFireTipMoveHand(bool visible)
    {
        if (m_promptFireTipMoveHand == null)
        {
            m_promptFireTipMoveHand = new FingerPromptObject();
        }
        if (visible)
        {
            m_promptFireTipMoveHand.ShowPromptRightToLeft(m_fire, new Vector3(30.0f, -30.0f, 0.0f), new Vector3(300.0f, 0.0f, 0.0f));
        }
        else
        {
            m_promptFireTipMoveHand.HidePrompt();
        }
    }

    private void ShowDoorTipArrow(bool visible)
    {
        if (m_promptDoorTipArrow == null)
        {
            m_promptDoorTipArrow = new ArrowsPromptObject();
        }
        if (visible)
        {
            m_promptDoorTipArrow.ShowPrompt(m_door, 1.0f);
        }
        else
        {
            m_promptDoorTipArrow.HidePrompt();
        }
    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P009;
    }

    private void ShowFoodDesk()
    {
        HOTween.To(FoodDesk.transform, 0.5f, "localPosition", new Vector3(0.0f, 130.0f, 0.0f));
        Common.PlaySoundEffect("P009:1002");
    }

    private void HideFoodDesk()
    {
        HOTween.To(FoodDesk.transform, 0.5f, "localPosition", new Vector3(0.0f, -100.0f, 0.0f));
        Common.PlaySoundEffect("P009:1002");
        Common.PlaySoundEffect("P009:1001");
    }

    private bool OnFireWoodMoving(DragObject sender, Vector2 delta)
    {
        if (m_stopDragFlag)
        {
            return true;
        }

        // Wood can only burn in the WaitAddWood phase. Any other phase, or a drop already handled
        // during this touch, returns early.
        if (m_gameStatus != GameStatus.WaitAddWood)
            return true;

        // The log counts as dropped when its world position hits the fire object.
        if (WJUtils.IsWorldPointHitGameObject(sender.transform.position, m_fire, true))  
        {
            // 火点燃.
            GameObject particles = UnityEngine.Object.Instantiate(Resources.Load("Particles/fire02/fire02")) as GameObject;
            // The flame particles are placed at the object named fire01, not at m_fire.
            particles.transform.position = GameObject.Find("fire01").transform.position;
            ParticleControl control = particles.AddComponent<ParticleControl>();
            control.Emit(1.0f);

            // 播放木柴收缩动画
            Transform tr = sender.transform;
            HOTween.To(tr, 0.2f, "localScale", new Vector3(0.1f, 0.1f, 0.1f));
            HOTween.To(tr, 0.2f, new TweenParms().Prop("position", m_fire.transform.position).OnComplete(delegate(TweenEvent te)
            {
                // The log is hidden only after it has shrunk and moved into the fire.
                // OnFireWoodTouchEnd deactivates it separately.
                sender.renderer.enabled = false;
            }));

            Common.PlaySoundEffect("P009:1007");
            Common.PlaySoundEffect("P009:1006_1");
            m_stopDragFlag = true;
            m_dragFlagComplete = true;
        }

        return false;
    }

    private bool OnFireWoodTouchBegin(DragObject sender)
    {
        m_stopDragFlag = false;
        m_dragFlagComplete = false;

        Common.PlaySoundEffect("P009:1006");

        // As the existing comment notes, returning true here refuses the drag outside the wood
        // phase. The touch sound still plays, and both flags are still reset.
        if (m_gameStatus != GameStatus.WaitAddWood)
            return true;  // 不拖动
 
        ShowFireTipMoveHand(false);
        return false;
    }

    private bool OnFireWoodTouchEnd(DragObject sender)
    {
        if (m_dragFlagComplete)
        {
            // Deactivating the log is what IsAddFireWoodCompleted counts, so each burned log must
            // pass through here.
            sender.gameObject.SetActive(false);

            if (IsAddFireWoodCompleted())
            {
                Common.PlaySoundEffect("P009:1008");
                // When the last log is gone, the camera runs the CameraPath backwards, and
                // DoBeginMakeBread starts once it arrives.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "path", iTweenPath.GetPathReversed("CameraPath"), "easetype", "linear", "oncomplete", "DoBeginMakeBread", "oncompletetarget", gameObject));
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// True when no child of sc_firewood is active, including when it has no children.
    /// </summary>
    private bool IsAddFireWoodCompleted()
    {
        Transform trans = GameObject.Find("Art/sc_dynamic/sc_firewood").transform;
        foreach (Transform tr in trans)
        {
            if (tr.gameObject.activeSelf)
                return false;
        }
        return true;
    }

    // 做面包
    private void DoBeginMakeBread()
    {
        m_gameStatus = GameStatus.WaitMakeBread;

        m_machine.animation["sc_machine_001_making"].wrapMode = WrapMode.Loop;
        m_machine.animation.Play("sc_machine_001_making");
        // The baking time is read from the P009MakeBreadTime property and parsed as a float number
        // of seconds. The looping animation plays until then.
        Invoke("OnMakeBreadComplete", float.Parse(PropertiesTemplate.Tem("P009MakeBreadTime").Value));
    }

    private void OnMakeBreadComplete()
    {
        m_gameStatus = GameStatus.Completed;

        // The box's resting position is saved before it is placed inside the machine, so the
        // finish tween can bring it back.
        m_breadBoxPos = m_breadBox.transform.localPosition;
        m_breadBox.transform.localPosition = BREADBOX_POS_IN_MACHINE;
        m_breadBox.SetActive(true);

        // The bread child is chosen by a two-digit type suffix; for example, type 3 gives
        // p009_bread_03.
        m_bread = m_breadBox.transform.Find("p009_bread_" + string.Format("{0:D2}", m_selectedBreadType)).gameObject;
        m_bread.SetActive(true);

        // The door animation's completion reaches OnMachineAnimationComplete in the Completed
        // state, which ends the game.
        m_machine.animation.Play("sc_machine_001_opendoor");

        Common.PlaySoundEffect("P009:1001");
        Common.PlaySoundEffect("P009:1009");
    }

    // 选择做面包的面粉类型
    public void OnSelectFeedButtonClick()
    {
        string name = WJNGUIEventDelegate.Current.name;
        Common.PlaySoundEffect("Home:1008");
        // The bread type is the last character of the clicked button's name, so ButtonBread1 gives
        // 1. Only single-digit types can be read this way.
        m_selectedBreadType = int.Parse(name.Substring(name.Length - 1));
        HideSelectBreadDialog();

        if (GameGuide.Current)
        {
            GameGuide.Current.Hide(0f);
        }
    }

    // 门被点击
    public void OnDoorClick()
    {
        if (m_gameStatus == GameStatus.WaitOpenDoor)
        {
            m_machine.animation.Play("sc_machine_001_opendoor");
            Common.PlaySoundEffect("P009:1001");
            ShowDoorTipHand(false);
            //开门动画结束后，回调方法 OnMachineAnimationComplete
        }

    }

    public void OnMachineAnimationComplete()
    {
        // Completions that arrive in other states, such as the shut-door or baking animations,
        // fall through both branches and do nothing.
        if (m_gameStatus == GameStatus.WaitOpenDoor)
        {
            m_gameStatus = GameStatus.WaitAddFood;
            ShowFoodDesk();
        }
        else if (m_gameStatus == GameStatus.Completed)
        {
            // Returns the bread box to its saved position while the game-completion sequence
            // starts.
            HOTween.To(m_breadBox.transform, 0.3f, "localPosition", m_breadBoxPos);
            DoGameCompleted();
        }
    }

    // 设置食物碰撞体是否可用.
    private void SetDragColliderEnabled(bool enabled)
    {
        Transform tr = GameObject.Find("DragCollider").transform;
        foreach (Transform child in tr)
        {
            child.gameObject.SetActive(enabled);
        }
    }

    private bool OnFoodTouchBegin(DragObject sender)
    {
        Common.PlaySoundEffect("P009:1003");
        // The arrow on the door marks where to drop the food and stays visible only while the food
        // is held.
        ShowDoorTipArrow(true);
        m_stopDragFlag = false;
        m_dragFlagComplete = false;
        return false;
    }

    private bool OnFoodTouchEnd(DragObject sender)
    {
        ShowDoorTipArrow(false);
        if (m_dragFlagComplete)
        {
            // Only food that was accepted at the door is destroyed. Otherwise the object is left
            // for DragObject, and a refused food has already been sent back with GoBack.
            UnityEngine.Object.Destroy(sender.gameObject);
        }
        return m_dragFlagComplete;
    }

    private bool OnFoodMoving(DragObject sender, Vector2 delta)
    {
        if (m_stopDragFlag)
        {
            return true;
        }

        // The food's position is converted to screen space with the UI camera and then tested
        // against the door, which is a scene object.
        Vector3 screenPos = UICamera.mainCamera.WorldToScreenPoint(sender.transform.position);
        if (WJUtils.IsScreenPointHitGameObject(screenPos, m_door, true))
        {
            string gameObjName = sender.name;
            // The food type is the name part before the first '_'. For example, Egg_01 becomes
            // Egg, matched case-insensitively by GetFoodInfo.
            int index = gameObjName.IndexOf('_');
            gameObjName = gameObjName.Substring(0, index);
            FoodInfo info = GetFoodInfo(gameObjName);

            // 不需要或者达到数量了
            if (info == null || info.Count == info.NeedCount)
            {
                m_stopDragFlag = true;
                sender.GoBack();
                ShowDoorTipArrow(false);
                Common.PlaySoundEffect("P009:1005");
                return false;
            }

            Common.PlaySoundEffect("P009:1004");
            info.Count++;
            // Only the increment that fills the last required count makes RefreshFoodPanel return
            // true. After that, every drop is refused, so OnAddFoodComplete is scheduled once.
            if (RefreshFoodPanel())
            {
                Invoke("OnAddFoodComplete", 0.3f);
            }

            // The door's scene position is projected to the screen and back through the UI camera,
            // so the food flies to the door in UI space.
            screenPos = Camera.main.WorldToScreenPoint(m_door.transform.position);
            screenPos.z = 0.0f;
            Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);

            // 播放动画
            Transform tr = sender.transform;
            HOTween.To(tr, 0.2f, "localScale", Vector3.zero);
            HOTween.To(tr, 0.2f, new TweenParms().Prop("position", worldPos).OnComplete(delegate(TweenEvent te)
            {
            }));

            m_stopDragFlag = true;
            m_dragFlagComplete = true;

            ShowDoorTipArrow(false);

            return true;
        }

        return false;
    }

    private FoodInfo GetFoodInfo(string foodName)
    {
        foreach (FoodInfo info in m_foodInfoList)
        {
            if (info.FoodName.Equals(foodName, StringComparison.CurrentCultureIgnoreCase))
                return info;
        }
        return null;
    }

    // 刷新界面
    private bool RefreshFoodPanel()
    {
        // Returns true only when every listed food has reached its required count; an empty list
        // also gives true. The labels of all slots are rewritten on each call.
        bool completed = true;
        Transform panel = FoodPanel.transform;
        for (int i = 0; i < m_foodInfoList.Count; i++)
        {
            FoodInfo info = m_foodInfoList[i];
            UILabel label = panel.Find("LabelFood" + (i + 1)).GetComponent<UILabel>();
            label.text = info.Count + "/" + info.NeedCount;

            if (info.Count == info.NeedCount)
            {
                Transform tr = panel.Find("SpriteOK" + (i + 1));
                // The OK mark, its effect and the sounds appear only the first time a slot becomes
                // full, because an already active mark is skipped.
                if (!tr.gameObject.activeSelf)
                {
                    tr.localScale = Vector3.zero;
                    tr.gameObject.SetActive(true);
                    panel.Find("effect" + (i + 1)).gameObject.SetActive(true);
                    Common.PlaySoundEffectOneShot("P001:1009");
                    HOTween.To(tr, 0.3f, "localScale", Vector3.one);

                    if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sWaitCarTask) //任务模式，对话
                    {
                        Common.PlaySoundEffectOneShot("P009:1020"); //啊，齐啦齐啦，开始做面包吧。
                    }
                }
            }
            else
            {
                completed = false;
            }
        }
        return completed;
    }

    private void OnAddFoodComplete() 
    {
        StartCoroutine("GotoMakeBreadStatus");
    }

    // 修改游戏状态为加木柴
    private IEnumerator GotoMakeBreadStatus()
    {
        // The phase changes to WaitAddWood first, before the delays, so food handlers checking the
        // phase see it at once. The desk, panel and door then close in timed steps before the
        // colliders are enabled and the camera moves.
        m_gameStatus = GameStatus.WaitAddWood;

        HideFoodDesk();

        yield return new WaitForSeconds(0.2f);
        HideFoodPanel();

        yield return new WaitForSeconds(0.5f);
        m_machine.animation.Play("sc_machine_001_shutdoor");

        yield return new WaitForSeconds(0.5f);
        SetDragColliderEnabled(true);

        // The camera runs forward along CameraPath and shows the drag hint on arrival. The logs
        // become draggable straight away.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "path", iTweenPath.GetPath("CameraPath"), "easetype", "linear", "oncomplete", "ShowFireWoodDragHandTip", "oncompletetarget", gameObject));
        InitFireWood();
    }

    private void ShowFireWoodDragHandTip()
    {
        ShowFireTipMoveHand(true);
    }

    // 关闭食物面板
    private void HideFoodPanel()
    {
        Vector3 pos = FoodPanel.transform.localPosition;
        pos.x = 300.0f;
        HOTween.To(FoodPanel.transform, 0.3f, "localPosition", pos);
    }

    private void DoGameCompleted()
    {
        CompleteGame(0.4f);
    }

    protected override void DoTakeGameRewards(Vector3 rewardsPosWorld)
    {
        // The reward position passed in is replaced by the bread box's position. The coins and
        // goods come from the chosen recipe template.
        rewardsPosWorld = m_breadBox.transform.position;
        base.DoTakeGameRewards(rewardsPosWorld);
        DataManager.DataCenter.Coins.AddCoins(m_breadTemplate.Coins, rewardsPosWorld);
        DataManager.DataCenter.Repertory.AddGoods(m_breadTemplate.GoodsId, m_breadTemplate.GoodsCount, rewardsPosWorld);

        m_bread.SetActive(false);
    }

    protected override void OnNotifyGameCompleted()
    {
        base.OnNotifyGameCompleted();
        // In the guide's car-task phase, finishing the bread advances the guide to the selling
        // step.
        if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sWaitCarTask) //任务模式，对话
        {
            DataManager.DataCenter.GameGuide.Phase = DataCenter.GameGuidePhase.sBeginCarTaskSell;    //任务阶段
        }
    }

    /// <summary>
    /// The phases run in the order listed, except that None lasts only until InitBreadFood sets
    /// WaitOpenDoor.
    /// </summary>
    private enum GameStatus
    {
        None,
        WaitOpenDoor,
        WaitAddFood,
        WaitAddWood,
        WaitMakeBread,
        Completed,
    }

    /// <summary>
    /// One required food of the recipe: its desk name, how many are needed and how many have been
    /// dropped so far.
    /// </summary>
    private class FoodInfo
    {
        public string FoodName;
        public int NeedCount;
        public int Count;
    }
}

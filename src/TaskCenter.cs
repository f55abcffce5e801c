/*
 * Drives the home-screen delivery car through a task cycle stored in DataManager.DataCenter.Task.
 * The cycle is: build a task, drive the car in along the "CarPath" path, let the player open
 * TaskDialog, and on completion drive away and back with coins to collect. The persisted task
 * status (None, Running, Award) picks the branch in Start, in the car click handler and in the
 * enter and exit callbacks. m_isCarMoving blocks clicks and the automatic popup while a drive
 * runs. Many steps are chained by method names passed as strings to Invoke, StartCoroutine, iTween
 * oncomplete and the click delegate, so renaming those methods breaks the chain. A one-second
 * timer also rotates randomly chosen popup tasks and announces them through OnNewPopupTask.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 主界面上的送运水果车 任务
/// - 任务随机，有3种模式：全随机，免费随机，付费随机
/// </summary>
public class TaskCenter : MonoBehaviour
{
    #region "Membvers"
    
    /// <summary>
    /// Child of the car model that shows the coins; it is looked up by this path each time it is
    /// shown, hidden or faded.
    /// </summary>
    private const string GOLD_PATH = "sc_car_001_jindai";
    /// <summary>
    /// Child of the car model that shows the goods box during the delivery drive.
    /// </summary>
    private const string BOX_PATH = "polySurface25/sc_car_001_xiangzi";

    private int m_popupTaskWaitTime;        // 弹出任务间隔时间(分)，读：PropertiesTemplate, PopupTaskWaitTime
    private int m_popupTaskMaxTime;         // 最大弹出任务时间(分)，读：PropertiesTemplate, PopupTaskMaxTime

    public GameObject Car;
    public GameObject ButtonTask;           // 任务列表按钮
    public GameObject ToolbarCarTask;       // 汽车上方的工具条：查看当前任务：ButtonCarTask
    public GameObject ToolbarCarGold;       // 汽车上方的工具条：领取汽车里的金币：ButtonCarGold

    private GameObject m_carModel;
    /// <summary>
    /// True from DriveCarEffect(true) until DriveCarEffect(false), and also set directly when Ready
    /// starts the award drive. While true, car clicks are ignored and the completion panel is not
    /// auto-shown.
    /// </summary>
    private bool m_isCarMoving;

    /// <summary>
    /// 任务类型
    /// </summary>
    private enum TaskItemType
    {
        All = 0,
        Free = 1,
        Charge = 2,
    }

    /// <summary>
    /// Nodes of the "CarPath" path: the guide's drive starts at node 2 (GetGameGuideCarPathPos).
    /// </summary>
    public enum CarPathIndex
    {
        sBegin = 2,
    }

    #endregion

    #region "Global Static"

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other components see null when no task center is
    /// alive.
    /// </summary>
    public static TaskCenter Current = null;

    /// <summary>
    /// 当检查到可以弹出任务时，调用这个事件，通知新的弹出任务
    /// </summary>
    public event OnBuildPopupTaskDelegate OnNewPopupTask;
    public delegate void OnBuildPopupTaskDelegate(string popupTaskName);

    #endregion

    #region "MonoBehaviour Interface"

    private void Awake()
    {
        Current = this;

        // 一些系统值
        m_popupTaskWaitTime = int.Parse(PropertiesTemplate.Tem("PopupTaskWaitTime").Value);
        // Both values are minutes and are compared with TotalMinutes in CheckTaskStatusTimer;
        // int.Parse throws if a property is not an integer.
        m_popupTaskMaxTime = int.Parse(PropertiesTemplate.Tem("PopupTaskMaxTime").Value);

        // 汽车
        Car.AddComponent<WJClickEffect>();
        // The click delegate calls this component by method name, so OnCarClick must keep its
        // name.
        WJNGUIEventDelegate eventDelegate = Car.AddComponent<WJNGUIEventDelegate>();
        eventDelegate.EventTarget = gameObject;
        eventDelegate.OnClickMethod = "OnCarClick";

        // 模型在子模型上
        m_carModel = Car.transform.Find("sc_car_001").gameObject;

        // ToolbarCarTask 和 ToolbarCarGold 联系
        ToolbarCarTask.GetComponent<WJNGUIFollow3D>().Follow3DTransform = Car.transform;
        // Both toolbars track the car's transform, so they stay over the car while it drives.
        ToolbarCarGold.GetComponent<WJNGUIFollow3D>().Follow3DTransform = Car.transform;
    }

    private void OnDestroy()
    {
        Current = null;
    }

    private void Start()
    {
        DataCenter.TaskData task = DataManager.DataCenter.Task;
        
        // 如果没任务，那么生成个任务开车
        if (task.CurrentTaskStatus == DataCenter.TaskStatus.None)
        {
            // 新手引导初始阶段不开车
            if (DataManager.DataCenter.GameGuide.Phase != DataCenter.GameGuidePhase.sStart)
            {
                // No task yet: build one and drive the car in, except in the guide's sStart phase,
                // where the car is left where it is.
                NewTask(true);
            }
        }
        else if (task.CurrentTaskStatus == DataCenter.TaskStatus.Running)
        {
            // 移到最后一个位置
            Vector3[] path = iTweenPath.GetPath("CarPath");
            // A task restored as Running skips the drive: the car is placed on the last node of
            // CarPath, where the enter drive ends.
            Car.transform.position = path[path.Length - 1];
            
            // 隐藏金币，隐藏任务箱子
            SetCarGoldVisible(false);
            SetCarGoodsBoxVisible(false);

            // 显示任务按钮
            ButtonTask.SetActive(true);
        }
        else if (task.CurrentTaskStatus == DataCenter.TaskStatus.Award)
        {
            // 移到最后一个位置
            Vector3[] path = iTweenPath.GetPath("CarPath");
            Car.transform.position = path[path.Length - 1];
            
            // 显示金币
            SetCarGoldVisible(true);

            // 隐藏任务箱子
            SetCarGoodsBoxVisible(false);
            // carCameBack is false here, so a restored Award state shows the gold toolbar without
            // the guide's hand prompt.
            SetCarToolbarGoldVisible(true, false);
        }

        // The status check runs once per second, starting one second after Start.
        InvokeRepeating("CheckTaskStatusTimer", 1f, 1f);
    }

    #endregion

    #region "Event"

    /// <summary>
    /// 定时检查任务状态
    /// </summary>
    private void CheckTaskStatusTimer()
    {
        DataCenter.TaskData task = DataManager.DataCenter.Task;
        
        // 主界面汽车任务进度有变化，需要弹出任务界面
        if (!m_isCarMoving && task.CurrentTaskStatus == DataCenter.TaskStatus.Running)
        {
            // The panel opens once the stock covers every item; NeedAutoPopupDialog is cleared
            // right after, so later ticks leave the panel alone until the flag is set again.
            if (task.NeedAutoPopupDialog && CheckTaskComplete())
            {
                ShowTaskDialog();

                // 弹一次就行了
                task.NeedAutoPopupDialog = false;
            }
        }

        // 检查弹出任务
        if ((!task.HavePopupTask && (DateTime.Now - task.LastCompletePopupTaskTime).TotalMinutes >= m_popupTaskWaitTime) ||
            (task.HavePopupTask && (DateTime.Now - task.StartPopupTaskTime).TotalMinutes > m_popupTaskMaxTime))
        {
            // 游戏介绍之后才弹出任务
            if (DataManager.DataCenter.GameGuide.Phase > DataCenter.GameGuidePhase.sBeginViewFriend)
            {
                // Random
                Dictionary<string, BuildPopupTaskTemplate>.KeyCollection keyColl = BuildPopupTaskTemplate.Dic().Keys;
                // With no popup task, a new one is drawn once m_popupTaskWaitTime minutes have
                // passed since the last completion. One active for more than m_popupTaskMaxTime
                // minutes is replaced. Guide phases are compared by enum order, and each draw
                // restarts StartPopupTaskTime.
                int rand = WJUtils.RandomInt(keyColl.Count);
                int index = 0;
                // A KeyCollection has no indexer, so the keys are walked until the counter reaches
                // the drawn position; for example, rand 2 selects the third key in enumeration
                // order.
                foreach (string name in keyColl)
                {
                    if (index == rand)
                    {
                        task.CurrentPopupTask = name;

                        task.StartPopupTaskTime = DateTime.Now;

                        // 弹出任务给外界
                        if (OnNewPopupTask != null)
                        {
                            OnNewPopupTask(name);
                        }

                        break;
                    }
                    index++;
                }   
            }
        }
    }

    /// <summary>
    /// 任务按钮
    /// </summary>
    public void OnTaskButtonClick()
    {
        HomeScene.Current.HideAllToolbar();

        ShowTaskDialog();
    }

    /// <summary>
    /// 工具条中的汽车图标被点击
    /// </summary>
    public void OnToolbarTaskCarClick()
    {
        Common.PlaySoundEffectOneShot("Home:1008");

        // Goes through the same path as a direct car click, including the moving-car check.
        OnCarClick();
    }

    /// <summary>
    /// 汽车被点击
    /// </summary>
    public void OnCarClick()
    {
        // Clicks during any drive are dropped; otherwise the click is handled 0.1 s later by
        // DoOnCarClick, called by that name.
        if (m_isCarMoving)
        {
            return;
        }

        // 送运水果车 -> 任务和金币
        Invoke("DoOnCarClick", 0.1f);
    }

    private void DoOnCarClick()
    {
        DataCenter.TaskData task = DataManager.DataCenter.Task;

        DataCenter.TaskStatus taskStatus = task.CurrentTaskStatus;
        if (taskStatus == DataCenter.TaskStatus.Running)
        {
            // In the guide's waiting phase the hand prompt and mask are cleared before the panel
            // opens.
            if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sWaitCarTask && GameGuide.Current != null)
            {
                // Mask
            	GameGuide.Current.HideHandClickPrompt();
            	GameGuide.Current.MaskMoveToOutside();
            }

            // 运送的货物
            ShowTaskDialog();
        }
        else if (taskStatus == DataCenter.TaskStatus.Award)
        {
            // 增加金币，并用黄金往Toolbar上飘
            if (GameGuide.Current)
            {
                GameGuide.Current.Hide(0f);
            }

            // 任务完成，要把状态改成无任务
            task.CurrentTaskStatus = DataCenter.TaskStatus.None;
            SetCarToolbarGoldVisible(false, false);

            // The status was set to None above, so a repeat click while the coroutine runs matches
            // neither branch and the coins are paid once. The coroutine is started by name, so
            // DoAwardCoins must keep its name.
            StartCoroutine("DoAwardCoins");
        }
    }

    /// <summary>
    /// 金币淡出，扣除仓库货物，发放金币，然后生成新任务
    /// </summary>
    private IEnumerator DoAwardCoins()
    {
        // The gold fades to alpha 0 here; SetCarGoldVisible restores alpha 1 the next time the
        // gold is shown.
        GameObject go = m_carModel.transform.Find(GOLD_PATH).gameObject;

        // 透明度变为0
        iTween.FadeTo(go, 0f, 0.5f);

        yield return new WaitForSeconds(0.5f);

        DataCenter.TaskData data = DataManager.DataCenter.Task;

        // *** 扣除仓库中的货物 ***
        List<DataCenter.TaskInfo> items = data.GetCurrentTaskItems();
        // Each item with a repertory goods ID is deducted by its NeedCount; items without one keep
        // their progress in the task data and deduct nothing.
        bool delivered = true;
        foreach (DataCenter.TaskInfo item in items)
        {
            TaskTemplate tem = TaskTemplate.Tem(item.TaskItemId);
            if (!string.IsNullOrEmpty(tem.RepertoryGoodsID))
            {
                // Goods used up during the trip are a shortfall: no coins are paid below.
                if (!DataManager.DataCenter.Repertory.UseGoods(tem.RepertoryGoodsID, item.NeedCount))
                {
                    Debug.Log("error, no enough goods.");
                    delivered = false;
                }
            }
        }

        // 获得金币
        int coins = DataManager.DataCenter.Task.GetCurrentTaskAwardCoins();
        // Coins fly from the gold object's position. The achievement, the analytics event and the
        // guide step below run whether or not goods were short.
        if (delivered)
            DataManager.DataCenter.Coins.AddCoins(coins, go.transform.position, true, true, true);
        
        // 主要成就任务：送出1箱货物：TaskCar
        Common.TakeGameAchievement("TaskCar", -1);
        
        // 统计事件：完成货物任务
        WJUtils.UmengEvent("taskDone");

        // *** 新手引导：送货完成，引导查看好友 ***
        if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sBeginCarTaskSell)
        {
            // The first completed delivery moves the guide on and points the mask at the friend
            // button.
            DataManager.DataCenter.GameGuide.Phase = DataCenter.GameGuidePhase.sBeginViewFriend;
            GameGuide.InitAndShow().Talk(0.5f, GameGuideTemplate.Tem("Home", "5").Text, GameGuideTemplate.Tem("Home", "5").SoundKey);

            // Mask: 
            Vector3 targetPos = GameObject.Find("UI Root/Screen_BottomRight/ButtonFriend").transform.position;
            GameGuide.Current.MaskMoveToNgui(targetPos, new Vector3(0.7f, 0.7f, 1f), 1f);
            GameGuide.Current.ShowHandClickPrompt(5f);
            GameGuide.Current.HideTalkPanel(5.5f);
        }

        // Two seconds after the payout, NewTask(false) places the next task without a drive, since
        // the car already stands at the end of the path.
        yield return new WaitForSeconds(2f);

        NewTask(false);
    }

    /// <summary>
    /// 显示任务面板
    /// </summary>
    private void ShowTaskDialog()
    {
        // IsShowing prevents a second panel; TaskDialog sets it in Show and clears it when its
        // hide animation ends.
        if (!TaskDialog.IsShowing)
        {
            //------将热点和工具条隐藏------
            ToolbarCarTask.SetActive(false);
            //---------------------------

            // 任务面板
            GameObject parent = GameObject.Find("UI Root").transform.Find("Screen_Center").gameObject;
            GameObject taskDialog = NGUITools.AddChild(parent, Resources.Load("UI/Home/Prefabs/TaskDialog") as GameObject);
            taskDialog.name = "TaskDialog";
            TaskDialog dialog = taskDialog.GetComponent<TaskDialog>();
            // The callback is set before Show so GiveUp, Ready and the closing commands all come
            // back to OnTaskDialogEventCallback.
            dialog.OnEventCallback = OnTaskDialogEventCallback;

            // 手指
            if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sWaitCarTask)
            {
                // 遮罩移到任务2
                Vector3 maskPos = dialog.transform.Find("Content/ButtonTaskItem2").position + new Vector3(0.3f, 0f, 0f);
                GameGuide.InitAndShow().MaskMoveToNgui(maskPos, new Vector3(1f, 0.8f, 1f), 0.3f);
                GameGuide.Current.SetMaskCenterClickable(false);

                // 去掉箭头
                GameGuide.Current.HideHandClickPrompt();

                // Two seconds later GameGuidePromptGotoBreadGame closes the panel and points the
                // guide at a machine in the scene.
                Invoke("GameGuidePromptGotoBreadGame", 2f);
            }
            else if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sBeginCarTaskSell)
            {
                GameGuide.InitAndShow();
                // The sell prompt comes 0.7 s later and checks that the panel is still open.
                Invoke("GameGuidePromptSell", 0.7f);
            }

            dialog.Show();
        }
    }

    /// <summary>
    /// 任务面板事件回调
    /// </summary>
    private void OnTaskDialogEventCallback(TaskDialog.ButtonCommand command, TaskDialog dialog)
    {
        // Commands arrive in pairs: GiveUp or Ready from a button, then ClosedForGiveUp or
        // ClosedForAward from TaskDialog.Hide once its animation ends. Closed is not handled here.
        if (command == TaskDialog.ButtonCommand.GiveUp)
        {
            // 放弃任务，关闭面板
            dialog.Hide(TaskDialog.ButtonCommand.ClosedForGiveUp);
        }
        else if (command == TaskDialog.ButtonCommand.ClosedForGiveUp)
        {
            // 缩放
            WJMoveZoomScreen.Current.MoveScreenCenterTo(Car.transform.position, 0.05f);

            // 放弃任务，汽车离开
            ShowTaskControls(false);
            // Status None makes OnCarExitComplete build a new task and drive the car back in.
            DataManager.DataCenter.Task.CurrentTaskStatus = DataCenter.TaskStatus.None;
            
            // 统计事件：放弃货物任务
            WJUtils.UmengEvent("taskGiveup");

            DriveCarLeaveScreen();
        }
        else if (command == TaskDialog.ButtonCommand.Ready)
        {
            // Stock is rechecked because the panel worked out its readiness when it opened, and
            // counts may have changed since.
            if (!CheckTaskComplete())
            {
                return;
            }

            // 任务完成，颁发奖励
            ShowTaskControls(false);
            DataManager.DataCenter.Task.CurrentTaskStatus = DataCenter.TaskStatus.Award;
            // Set before any drive starts, so the timer popup and car clicks stay off through the
            // one-second pauses and the whole exit-and-return trip; OnCarEnterComplete clears it.
            m_isCarMoving = true;

            // 关闭任务面板（是Award关闭异步），事件内部将打开奖励面板
            dialog.Hide(TaskDialog.ButtonCommand.ClosedForAward);
        }
        else if (command == TaskDialog.ButtonCommand.ClosedForAward)
        {
            // 缩放
            WJMoveZoomScreen.Current.MoveScreenCenterTo(Car.transform.position, 0.05f);
        	
            // 显示箱子，播放送货运动
            SetCarGoodsBoxVisible(true);
            Common.PlaySoundEffect3D(Car, "Home:1020", 0);
            
            // The box opens first; the car starts leaving one second later.
            Invoke("DriveCarLeaveScreen", 1.0f);

            // new 去掉手指
            if (GameGuide.Current)
            {
                GameGuide.Current.MaskMoveToOutside();
                GameGuide.Current.HideHandClickPrompt();
            }
        }
    }

    #endregion

    #region "Methods"

    /// <summary>
    /// Builds two task items from TaskTemplate and gives them counts and a coin award. It stores
    /// them with SetNewTaskItems, then either drives the car in or finishes placement at once
    /// through OnCarEnterComplete.
    /// </summary>
    private void NewTask(bool driveCar)
    {
        DataCenter.TaskData task = DataManager.DataCenter.Task;

        List<TaskTemplate> taskTemList = new List<TaskTemplate>();
        
        // 填充任务
        bool isFree = true;
        bool purchased = Common.IsInAppPurchasedAny();
        // Guide phases are compared by enum order: any phase before sBeginViewFriend gets the two
        // fixed items, with a count of 1 each.
        bool isNoob = DataManager.DataCenter.GameGuide.Phase < DataCenter.GameGuidePhase.sBeginViewFriend;
        if (isNoob)
        {
            taskTemList.Add(TaskTemplate.Tem("M002"));
            taskTemList.Add(TaskTemplate.Tem("M008"));
        }
        else if (purchased)
        {
            // 从所有任务中随机
            taskTemList.Add(RandomTaskTemplate(TaskItemType.All, taskTemList));
            taskTemList.Add(RandomTaskTemplate(TaskItemType.All, taskTemList));
        }
        else
        {
            // 未消费：先随机一个免费任务
            taskTemList.Add(RandomTaskTemplate(TaskItemType.Free, taskTemList));

            // 免费情况下，直到免费任务数量达到某个数量，才出付费
            if (task.FreeAllTaskCount > 2)
            {
                // A player without purchases gets one free item, plus one charge item once
                // FreeAllTaskCount exceeds 2; isFree false marks such a task.
                taskTemList.Add(RandomTaskTemplate(TaskItemType.Charge, taskTemList));

                // 任务达到付费标志
                isFree = false;
            }
            else
            {
                taskTemList.Add(RandomTaskTemplate(TaskItemType.Free, taskTemList));
            }
        }

        // 完成任务需要的件数，和奖励金币数有关系，1件就发较少的金币
        int needNumberAll = 0;
        List<DataCenter.TaskInfo> taskItems = new List<DataCenter.TaskInfo>(2);
        foreach (TaskTemplate item in taskTemList)
        {
            DataCenter.TaskInfo taskInfo = new DataCenter.TaskInfo();
            taskItems.Add(taskInfo);
            
            taskInfo.TaskItemId = item.key;

            if (isNoob)
            {
                taskInfo.NeedCount = 1;
            }
            else
            {
                // A randomR below 70 gives purchasers 2 boxes and other players 1; the remaining
                // draws give the reverse.
                int randomR = WJUtils.RandomInt(100);
                if (purchased)
                {
                    if (randomR < 70)
                    {
                        taskInfo.NeedCount = 2;
                    }
                    else
                    {
                        // 30%的概率只需1箱
                        taskInfo.NeedCount = 1;
                    }
                }
                else
                {
                    if (randomR < 70)
                    {
                        taskInfo.NeedCount = 1;
                    }
                    else
                    {
                        taskInfo.NeedCount = 2;
                    }
                }
            }
            needNumberAll += taskInfo.NeedCount;
        }
        
        // 基础金币在150-250之间随机，另加 2^(件数-1)*25
        int awardCoins = UnityEngine.Random.Range(150, 251) + (int)Mathf.Pow(2f, needNumberAll - 1) * 25;
        task.SetNewTaskItems(taskItems, awardCoins, isFree);

        // 汽车金币隐藏
        SetCarGoldVisible(false);

        // 隐藏任务盒子
        SetCarGoodsBoxVisible(false);

        // 开车进入，否则直接到位
        if (driveCar)
        {
            DriveCarEnterScreen();
        }
        else
        {
            OnCarEnterComplete();
        }
    }

    /// <summary>
    /// 从列表里随机数不重复的任务模板
    /// </summary>
    private TaskTemplate RandomTaskTemplate(TaskItemType kind, List<TaskTemplate> existList)
    {
        // 找一个任务
        TaskTemplate item = RandomTaskTemplate(kind);
        // Redraws until the draw's GameID differs from every GameID already in existList, so two
        // templates sharing a GameID, even an equal empty one, never land in one task.
        for (;;)
        {
            // 如果没存在，则OK，退出循环
            bool isExist = false;
            foreach (TaskTemplate exist in existList)
            {
                if (exist.GameID == item.GameID)
                {
                    isExist = true;
                    break;
                }
            }

            // 看是否存在
            if (isExist)
            {
                item = RandomTaskTemplate(kind);
            }
            else
            {
                break;
            }
        }

        return item;
    }

    /// <summary>
    /// 从列表中，随机找一个模板
    /// </summary>
    private TaskTemplate RandomTaskTemplate(TaskItemType kind)
    {
        // 所有任务模板
        ICollection<TaskTemplate> temList = TaskTemplate.Dic().Values;
        
        // 免费任务一共有几个
        int allFreeCount = 0;
        // Free templates are counted to size the draw for each kind: Free uses that count, Charge
        // the remainder and All the full count.
        foreach (TaskTemplate item in temList)
        {
            if (item.FreeTask)
            {
                allFreeCount++;
            }
        }
        
        int random = 0;
        if (kind == TaskItemType.Free)
        {
            // Adding 1 aligns the draw with index, which is incremented before the comparison and
            // so counts matching templates from 1; for example, a raw draw of 1 becomes 2 and
            // returns the second free template in dictionary order.
            random = WJUtils.RandomInt(allFreeCount) + 1;
        }
        else if (kind == TaskItemType.Charge)
        {
            random = WJUtils.RandomInt(temList.Count - allFreeCount) + 1;
        }
        else
        {
            random = WJUtils.RandomInt(temList.Count) + 1;
        }

        int index = 0;
        foreach (TaskTemplate item in temList)
        {
            if (kind == TaskItemType.Free)
            {
                if (item.FreeTask)
                {
                    index++;
                }
            }
            else if (kind == TaskItemType.Charge)
            {
                if (!item.FreeTask)
                {
                    index++;
                }
            }
            else
            {
                index++;
            }

            if (index == random)
            {
                return item;
            }
        }

        // Reached only when the walk ends before index equals random.
        return null;
    }
    
    /// <summary>
    /// 汽车动画
    /// </summary>
    private void DriveCarEffect(bool value)
    {
        // Starts or stops the looping drive animation, engine sound and exhaust particles,
        // together with m_isCarMoving.
        if (value)
        {
            // 开车音效：
            Common.PlaySoundEffect3D(Car, "Home:1019_2", 0);

            // 汽车移动
            m_isCarMoving = value;

            // 模型动画
            m_carModel.animation["sc_car_001_driving"].wrapMode = WrapMode.Loop;
            m_carModel.animation.Play("sc_car_001_driving");

            // 粒子
            Transform carGo = Car.transform.Find("car_go");
            carGo.particleEmitter.emit = true;
        }
        else
        {
            // 停车声
            Common.StopSoundEffect3D(Car);

            // 停止
            m_isCarMoving = value;

            // 模型动画
            m_carModel.animation.Stop();

            // 粒子
            Transform carGo = Car.transform.Find("car_go");
            carGo.particleEmitter.emit = false;
        }
    }

    /// <summary>
    /// 从外进入
    /// </summary>
    private void DriveCarEnterScreen()
    {
        DriveCarEffect(true);
        
        Vector3[] path;
        float time;

        // 新手引导时走短路径
        if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sBeginCarTask)
        {
            path = GetGameGuideCarPathPos();
            time = 3f;
        }
        else if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sBeginCarTaskSell)
        {
            path = GetGameGuideCarPathPos();
            time = 2f;
        }
        else
        {
            path = iTweenPath.GetPath("CarPath");
            time = 8f;
        }

        // movetopath false starts from the car's current position instead of first moving to the
        // path's first node, and orienttopath turns the car along the route. OnCarEnterComplete is
        // called on this object by name.
        iTween.MoveTo(Car, iTween.Hash("time", time, "path", path, "easetype", iTween.EaseType.linear,
            "orienttopath", true, "movetopath", false, "oncompletetarget", gameObject, "oncomplete", "OnCarEnterComplete"));
    }

    /// <summary>
    /// 开出屏幕
    /// </summary>
    private void DriveCarLeaveScreen()
    {
        // The engine effect starts at once; the move itself follows one second later in
        // DriveCarLeveScreenStep2, called by that exact name.
        DriveCarEffect(true);

        // 音效
        Common.PlaySoundEffect3D(Car, "Home:1019_1", 1);

        // 1秒后开出
        Invoke("DriveCarLeveScreenStep2", 1f);
    }

    private void DriveCarLeveScreenStep2()
    {
        Vector3[] path;
        float time;

        // 新手引导时走短路径
        if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sBeginCarTaskSell)
        {
            // The guide's trip out reverses the short two-node route, so the car leaves the way it
            // came.
            path = GetGameGuideCarPathPosReversed();
            time = 2f;
        }
        else
        {
            path = iTweenPath.GetPathReversed("CarPath");
            time = 8f;
        }
        iTween.MoveTo(Car, iTween.Hash("time", time, "path", path, "easetype", iTween.EaseType.linear,
            "orienttopath", true, "movetopath", false, "oncompletetarget", gameObject, "oncomplete", "OnCarExitComplete"));
    }

    /// <summary>
    /// Called by iTween at the end of the enter drive and directly by NewTask(false); the status
    /// decides whether the task controls or the gold toolbar appear.
    /// </summary>
    private void OnCarEnterComplete()
    {
        DataCenter.TaskStatus taskStatus = DataManager.DataCenter.Task.CurrentTaskStatus;
        if (taskStatus == DataCenter.TaskStatus.Running)
        {
            ShowTaskControls(true);

            // 新手引导：提示点击任务按钮
            if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sWaitCarTask && GameGuide.Current != null)
            {
                Invoke("GameGuidePromptClickTaskButton", 0.5f);
            }
        }
        else if (taskStatus == DataCenter.TaskStatus.Award)
        {
            // 将奖励菜单显示
            SetCarToolbarGoldVisible(true, true);
        }

        DriveCarEffect(false);
    }

    /// <summary>
    /// Award means the car went out to deliver and now comes back showing gold; None, as set on
    /// give-up, builds a fresh task that drives in.
    /// </summary>
    private void OnCarExitComplete()
    {
        DataCenter.TaskStatus taskStatus = DataManager.DataCenter.Task.CurrentTaskStatus;
        if (taskStatus == DataCenter.TaskStatus.Award)
        {
            // 显示汽车上的金币
            SetCarGoldVisible(true);

            // 隐藏箱子，再开回来
            SetCarGoodsBoxVisible(false);
            DriveCarEnterScreen();
        }
        else if (taskStatus == DataCenter.TaskStatus.None)
        {
            NewTask(true);
        }
    }
    
    /// <summary>
    /// 显示任务控制
    /// </summary>
    private void ShowTaskControls(bool value)
    {
        if (value)
        {
            // 激活工具条
            WJNGUITools.FadeInChildren(ToolbarCarTask, 0.2f, true, true);
            
            // 显示位置
            WJNGUIFollow3D fo = ToolbarCarTask.GetComponent<WJNGUIFollow3D>();
            fo.Refresh();
            
            // 显示动态按钮
            Vector3 pos = ButtonTask.transform.localPosition;
            // The button is placed at y -50 and eases back up to y 176 over 0.5 s, keeping its x.
            ButtonTask.transform.localPosition = new Vector3(pos.x, -50f, 0f);
            ButtonTask.SetActive(true);
            HOTween.To(ButtonTask.transform, 0.5f, "localPosition", new Vector3(pos.x, 176f, 0f), false, EaseType.EaseOutBack, 0f);
        }
        else
        {
            // Hidden at once, without the fade used when showing.
            ToolbarCarTask.SetActive(false);
            ButtonTask.SetActive(false);
        }
    }

    /// <summary>
    /// carCameBack is true only from OnCarEnterComplete, so the guide's hand prompt appears after
    /// the return drive and not when Start restores an Award state.
    /// </summary>
    private void SetCarToolbarGoldVisible(bool value, bool carCameBack)
    {
        if (value)
        {
            // 激活工具条
            WJNGUITools.FadeInChildren(ToolbarCarGold, 0.2f, true, true);

            // 显示位置
            WJNGUIFollow3D fo = ToolbarCarGold.GetComponent<WJNGUIFollow3D>();
            fo.Refresh();

            // 手指
            if (carCameBack && DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sBeginCarTaskSell)
            {
                // 任务完成，进行home教程
                Vector3 maskPos = ToolbarCarGold.transform.Find("ButtonCarGold").position;
                GameGuide.InitAndShow().MaskMoveToNgui(maskPos, new Vector3(0.7f, 0.7f, 1f), 0.5f);
                GameGuide.Current.ShowHandClickPrompt(0f);
            }
        }
        else
        {
            WJNGUITools.FadeOutChildren(ToolbarCarGold, 0.2f, true, true);
        }
    }

    /// <summary>
    /// 对比任务要求和仓库中的物品
    /// </summary>
    private bool CheckTaskComplete()
    {
        DataCenter.TaskData task = DataManager.DataCenter.Task;
        
        // An item with no repertory goods ID is measured by the task's own progress value, and the
        // others by warehouse stock. The first short item returns false; an empty list counts as
        // complete.
        List<DataCenter.TaskInfo> tasks = task.GetCurrentTaskItems();
        foreach (DataCenter.TaskInfo item in tasks)
        {
            TaskTemplate temp = TaskTemplate.Tem(item.TaskItemId);
            int value = 0;
            if (string.IsNullOrEmpty(temp.RepertoryGoodsID))
            {
                value = task.GetTaskItemValue(item.TaskItemId);
            }
            else
            {
                value = DataManager.DataCenter.Repertory.GetGoodsCount(temp.RepertoryGoodsID);
            }
            if (value < item.NeedCount)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 设置汽车上的金币
    /// </summary>
    private void SetCarGoldVisible(bool v)
    {
        GameObject go = m_carModel.transform.Find(GOLD_PATH).gameObject;
        go.SetActive(v);
        if (v)
        {
            // Restores full alpha at once, undoing the fade to 0 that DoAwardCoins applies before
            // the gold is hidden.
            iTween.FadeUpdate(go, 1f, 0f);
        }
    }

    /// <summary>
    /// 设置汽车上的箱子
    /// </summary>
    private void SetCarGoodsBoxVisible(bool v)
    {
        m_carModel.transform.Find(BOX_PATH).gameObject.SetActive(v);
        if (v)
        {
            // 开合箱子
            m_carModel.animation["sc_car_001_box"].wrapMode = WrapMode.Once;
            // The box's open-close clip plays once each time the box is shown.
            m_carModel.animation.Play("sc_car_001_box");
        }
    }

    private Vector3[] GetGameGuideCarPathPos()
    {
        Vector3[] path = iTweenPath.GetPath("CarPath");
        // Nodes 2 and 3 of CarPath form the guide's short route, so the path needs at least four
        // nodes.
        return new[] {path[2], path[3]};
    }

    private Vector3[] GetGameGuideCarPathPosReversed()
    {
        Vector3[] path = iTweenPath.GetPath("CarPath");
        return new[] {path[3], path[2]};
    }

    #endregion

    #region // 新手引导

    /// <summary>
    /// 新手引导：开车进入
    /// </summary>
    public void GameGuideDriveCarIn()
    {
        // Drives the empty car along the short guide route in 3 s. Unlike DriveCarEnterScreen, its
        // completion only stops the drive effects and shows no task controls.
        SetCarGoldVisible(false);
        SetCarGoodsBoxVisible(false);

        Vector3[] path;
        DriveCarEffect(true);

        path = GetGameGuideCarPathPos();

        iTween.MoveTo(Car, iTween.Hash("time", 3f, "path", path, "easetype", iTween.EaseType.linear,
            "orienttopath", true, "movetopath", false, "oncompletetarget", gameObject, "oncomplete", "OnGameGuideCarEnterComplete"));
    }

    public void OnGameGuideCarEnterComplete()
    {
        DriveCarEffect(false);
    }

    /// <summary>
    /// Points the guide mask at the toolbar's task button; invoked 0.5 s after the car arrives in
    /// the sWaitCarTask phase.
    /// </summary>
    private void GameGuidePromptClickTaskButton()
    {
        Vector3 maskPos = ToolbarCarTask.transform.Find("ButtonCarTask").position;
        GameGuide.InitAndShow().MaskMoveToNgui(maskPos, new Vector3(0.7f, 0.7f, 1f), 0.5f);
        GameGuide.Current.ShowHandClickPrompt(0.5f);
    }

    private void GameGuidePromptGotoBreadGame()
    {
        // Closes the panel with the plain Closed command, which OnTaskDialogEventCallback ignores,
        // so the task state is left unchanged.
        if (TaskDialog.IsShowing)
        {
            TaskDialog dialog = GameObject.Find("UI Root/Screen_Center/TaskDialog").GetComponent<TaskDialog>();
            dialog.Hide(TaskDialog.ButtonCommand.Closed);
        }

        Vector3 maskPos = GameObject.Find("Art/scene_land/sc_machine/sc_machine_001").transform.position;
        GameGuide.InitAndShow().MaskMoveTo(maskPos, Vector3.one, 0.5f);
        GameGuide.Current.ShowHandClickPrompt(0f);
        GameGuide.Current.HideTalkPanel(0f);
    }

    private void GameGuidePromptSell()
    {
        // The panel may have closed during the 0.7 s delay; in that case no prompt is shown.
        if (!TaskDialog.IsShowing) return;

        Vector3 maskPos = GameObject.Find("UI Root/Screen_Center/TaskDialog/Content/ButtonReady").transform.position;
        GameGuide.InitAndShow().MaskMoveToNgui(maskPos, new Vector3(0.7f, 0.7f, 1f), 0.3f);
        GameGuide.Current.ShowHandClickPrompt(0f);
    }

    #endregion
}

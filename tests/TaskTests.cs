/*
 * Tests the car task loop: a task arrives, goods are delivered, coins are paid, and a task can be
 * given up or turn paid. MakeTaskCenter builds the car, its path, the task dialog prefab and a
 * TaskCenter. PopupTaskTests also uses it, so it reuses any UI Root already present. SetTask puts
 * chosen items in the save as the current task. The tests set save state first, then build the
 * center, advance the clock with Host.Run, and press dialog buttons by path.
 */
using UnityEngine;
using Xunit;

public class TaskTests : GameTest
{
    /// <summary>The home scene's car, its toolbars and "CarPath", and the task dialog prefab.</summary>
    internal static TaskCenter MakeTaskCenter()
    {
        // Reuses an existing UI Root so callers can build other UI first. Screen_Center and the
        // camera's WJMoveZoomScreen are added only when missing, so a second call does not
        // duplicate them.
        GameObject uiRoot = GameObject.Find("UI Root") ?? MakeUIRoot();
        if (uiRoot.transform.Find("Screen_Center") == null)
            Make("Screen_Center", uiRoot.transform);
        if (WJMoveZoomScreen.Current == null)
            Camera.main.gameObject.AddComponent<WJMoveZoomScreen>();

        var path = new GameObject("CarPath").AddComponent<iTweenPath>();
        path.pathName = "CarPath";
        // Four nodes from x = -30 to the origin. The first test expects the car to stop at
        // Vector3.zero, the last node, after 10 s.
        path.nodes.AddRange(new[] { new Vector3(-30, 0, 0), new Vector3(-20, 0, 0), new Vector3(-10, 0, 0), Vector3.zero });

        var car = new GameObject("Car");
        Make("car_go", car.transform).AddComponent<ParticleEmitter>();
        GameObject model = Make("sc_car_001", car.transform);
        model.AddComponent<Animation>();
        Make("sc_car_001_jindai", model.transform);
        Make("sc_car_001_xiangzi", Make("polySurface25", model.transform).transform);

        GameObject dialog = Prefab("UI/Home/Prefabs/TaskDialog", "Content/LabelAwardCoins");
        dialog.AddComponent<TaskDialog>();
        var events = dialog.AddComponent<WJNGUIEventDelegate>();
        events.EventTarget = dialog;
        events.OnClickMethod = "OnTaskDialogButtonClick";
        GameObject content = dialog.transform.Find("Content").gameObject;
        content.transform.Find("LabelAwardCoins").gameObject.AddComponent<UILabel>();
        string[] buttons = { "ButtonReady", "ButtonClose", "ButtonGiveUp", "ButtonTaskItem1", "ButtonTaskItem2" };
        for (int i = 0; i < buttons.Length; i++)
        {
            GameObject button = Make(buttons[i], content.transform);
            button.AddComponent<BoxCollider>();
            // Each button gets its own collider at a separate spot: ButtonReady at (-200, 100)
            // through ButtonTaskItem2 at (200, 100).
            button.transform.localPosition = new Vector3(100 * i - 200, 100, 0);
        }
        foreach (Transform item in new[] { content.transform.Find("ButtonTaskItem1"), content.transform.Find("ButtonTaskItem2") })
        {
            Make("Icon", item).AddComponent<UISprite>();
            Make("Title", item).AddComponent<UISprite>();
            Make("Label", item).AddComponent<UILabel>();
        }

        var go = new GameObject("TaskCenter");
        // Inactive while Car and the toolbars are assigned, so TaskCenter's Awake and OnEnable see
        // them only on activation.
        go.SetActive(false);
        var center = go.AddComponent<TaskCenter>();
        center.Car = car;
        center.ButtonTask = Make("ButtonTask", uiRoot.transform);
        center.ToolbarCarTask = Make("ToolbarCarTask", uiRoot.transform);
        center.ToolbarCarTask.AddComponent<WJNGUIFollow3D>();
        Make("ButtonCarTask", center.ToolbarCarTask.transform);
        center.ToolbarCarGold = Make("ToolbarCarGold", uiRoot.transform);
        center.ToolbarCarGold.AddComponent<WJNGUIFollow3D>();
        Make("ButtonCarGold", center.ToolbarCarGold.transform);
        go.SetActive(true);
        return center;
    }

    internal static void PressDialogButton(string name)
    {
        // The dialog is looked for under UI Root/Screen_Center, which is why MakeTaskCenter makes
        // sure Screen_Center exists.
        GameObject.Find("UI Root/Screen_Center/TaskDialog/Content/" + name).SendMessage("OnClick");
    }

    /// <summary>
    /// Each tuple is an item id and its needed count, put into the save as the current task.
    /// </summary>
    internal static void SetTask(params (string id, int need)[] items)
    {
        var list = new System.Collections.Generic.List<DataCenter.TaskInfo>();
        foreach (var item in items)
            list.Add(new DataCenter.TaskInfo { TaskItemId = item.id, NeedCount = item.need });
        DataManager.DataCenter.Task.SetNewTaskItems(list, 300, true);
    }

    // Job 10: the car brings a task, the goods are delivered, the car comes back with the coins.
    [Fact]
    public void DeliveringATaskTakesTheGoodsAndPaysItsCoins()
    {
        DataCenter data = OpenSave();
        // With the guide completed, the car brings a task on its own within the 10 s run.
        data.GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
        TaskCenter center = MakeTaskCenter();
        Host.Run(10f);
        Assert.Equal(DataCenter.TaskStatus.Running, data.Task.CurrentTaskStatus);
        Assert.Equal(Vector3.zero, center.Car.transform.position);

        // One more of each good than asked for; games played for items without goods.
        var items = data.Task.GetCurrentTaskItems();
        foreach (DataCenter.TaskInfo item in items)
        {
            string goods = TaskTemplate.Tem(item.TaskItemId).RepertoryGoodsID;
            if (string.IsNullOrEmpty(goods))
                data.Task.AddTaskItemValue(item.TaskItemId, item.NeedCount);
            else
                data.Repertory.AddGoods(goods, item.NeedCount + 1, Vector3.zero);
        }
        int award = data.Task.GetCurrentTaskAwardCoins();
        Host.Run(2f);   // the task is covered: the dialog opens by itself
        PressDialogButton("ButtonReady");
        Host.Run(20f);  // the car drives off with the goods and comes back with the gold
        Assert.Equal(DataCenter.TaskStatus.Award, data.Task.CurrentTaskStatus);
        // Delivery alone pays nothing; the coins arrive only when the returned car is clicked.
        Assert.Equal(0, data.Coins.GetTotalCoins());

        center.Car.SendMessage("OnClick");
        Host.Run(3f);
        Assert.Equal(award, data.Coins.GetTotalCoins());
        foreach (DataCenter.TaskInfo item in items)
        {
            string goods = TaskTemplate.Tem(item.TaskItemId).RepertoryGoodsID;
            if (!string.IsNullOrEmpty(goods))
                Assert.Equal(1, data.Repertory.GetGoodsCount(goods));
        }
        Assert.Equal(1, data.Achievement.GetAchievementValue("A001"));
        Assert.Equal(DataCenter.TaskStatus.Running, data.Task.CurrentTaskStatus);
    }

    // An item without goods (M001) counts the P006 games played; Ready waits for every item.
    [Fact]
    public void ReadyNeedsEveryItemCoveredGamesCountedAsTheyArePlayed()
    {
        DataCenter data = OpenSave();
        // M001 needs two games. After the first P006 game it stands at 1 of 2, so Ready is refused
        // with the message below. The second game brings it to 2, and the dialog then opens on its
        // own.
        SetTask(("M001", 2), ("M002", 1));
        data.Repertory.AddGoods("S004", 1, Vector3.zero);
        FurnishMessageBox();
        TaskCenter center = MakeTaskCenter();
        Host.Run(1.5f);
        Assert.False(TaskDialog.IsShowing);     // not covered: it does not open by itself

        Common.TakeGameRewards(PageNumber.P006, Vector3.zero, string.Empty);
        center.Car.SendMessage("OnClick");
        Host.Run(1f);
        PressDialogButton("ButtonReady");
        Host.Run(1f);
        Assert.Equal("The resources are not enough.", Answer("ButtonOK"));
        Assert.Equal(DataCenter.TaskStatus.Running, data.Task.CurrentTaskStatus);

        Common.TakeGameRewards(PageNumber.P006, Vector3.zero, string.Empty);
        PressDialogButton("ButtonClose");
        Host.Run(2f);                           // covered now: the dialog opens by itself
        PressDialogButton("ButtonReady");
        Host.Run(1f);
        Assert.Equal(DataCenter.TaskStatus.Award, data.Task.CurrentTaskStatus);
    }

    // Giving up sends the car away and brings a new task; games played for the old one are forgotten.
    [Fact]
    public void GivingUpBringsANewTaskAndForgetsTheOldProgress()
    {
        DataCenter data = OpenSave();
        SetTask(("M001", 2), ("M002", 1));
        Common.TakeGameRewards(PageNumber.P006, Vector3.zero, string.Empty);
        FurnishMessageBox();
        TaskCenter center = MakeTaskCenter();
        center.Car.SendMessage("OnClick");
        Host.Run(1f);
        PressDialogButton("ButtonGiveUp");
        Host.Run(1f);
        // Answer returns the confirmation's text before pressing YES.
        Assert.Equal("Are you sure to cancel this order?", Answer("ButtonYES"));
        Host.Run(1f);
        Assert.Equal(DataCenter.TaskStatus.None, data.Task.CurrentTaskStatus);

        // Time for a replacement task to arrive; M001's count from the old task is back to 0.
        Host.Run(20f);
        Assert.Equal(DataCenter.TaskStatus.Running, data.Task.CurrentTaskStatus);
        Assert.Equal(2, data.Task.FreeAllTaskCount);
        Assert.Equal(0, data.Task.GetTaskItemValue("M001"));
    }

    // After the guide, an unpaid player's next task after three free ones holds a paid item.
    [Fact]
    public void UnpaidPlayersGetAPaidTaskAfterThreeFreeOnes()
    {
        DataCenter data = OpenSave();
        data.GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
        // Three SetTask calls go before the center is built. Status None then lets the center
        // bring the next task by itself.
        for (int i = 0; i < 3; i++)
            SetTask(("M002", 1));
        data.Task.CurrentTaskStatus = DataCenter.TaskStatus.None;
        MakeTaskCenter();
        Host.Run(10f);

        var items = data.Task.GetCurrentTaskItems();
        // The task that follows has two items, a free one then a paid one, and the free-task count
        // resets to 0.
        Assert.Equal(2, items.Count);
        Assert.True(TaskTemplate.Tem(items[0].TaskItemId).FreeTask);
        Assert.False(TaskTemplate.Tem(items[1].TaskItemId).FreeTask);
        Assert.Equal(0, data.Task.FreeAllTaskCount);
    }
}

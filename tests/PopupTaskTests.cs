using System;
using UnityEngine;
using Xunit;

public class PopupTaskTests : GameTest
{
    /// <summary>The pig pen listening for its popup tasks, and the shared popup toolbar.</summary>
    static TaskPopup MakePigPen()
    {
        Transform center = GameObject.Find("UI Root/Screen_Center").transform;
        var toolbar = new GameObject("ToolbarPopupTask");
        toolbar.transform.parent = center;
        toolbar.AddComponent<WJNGUIFollow3D>();
        toolbar.AddComponent<WJNGUIEventDelegate>().OnClickMethod = "OnToolbarPopupTaskClick";
        var button = new GameObject("ButtonPopupTask");
        button.transform.parent = toolbar.transform;
        button.AddComponent<UIButton>();
        button.AddComponent<BoxCollider>();
        var background = new GameObject("Background");
        background.transform.parent = button.transform;
        background.AddComponent<UISprite>();
        toolbar.SetActive(false);

        return new GameObject("an_pigpen").AddComponent<TaskPopup>()
            .AddListenPopupTaskName("PigP001").AddListenPopupTaskName("PigP002").AddListenPopupTaskName("PigP003");
    }

    // Job 11: the pen's popup task opens its game; finishing the game clears the task.
    [Fact]
    public void APopupTaskOpensItsGameAndFinishingItClearsTheTask()
    {
        DataCenter data = OpenSave();
        TaskTests.MakeTaskCenter();
        TaskPopup pen = MakePigPen();
        data.Task.CurrentPopupTask = "PigP001";
        Host.Run(3f);
        Assert.True(pen.IsShowing);
        GameObject button = GameObject.Find("UI Root/Screen_Center/ToolbarPopupTask/ButtonPopupTask");
        Assert.Equal("but_cure", button.GetComponent<UIButton>().normalSprite);

        button.SendMessage("OnClick");
        Assert.Equal("P001Scene", GetStatic(typeof(LoadingScene), "ToSceneName"));
        Assert.Equal("Pig", PBase.SceneParam);

        // The game's end (PBase.DoTakeGameRewards) with the pen's name as its scene parameter.
        Common.TakeGameRewards(PageNumber.P001, Vector3.zero, PBase.SceneParam);
        Assert.False(data.Task.HavePopupTask);
        Assert.True((DateTime.Now - data.Task.LastCompletePopupTaskTime).TotalSeconds < 5);
    }

    // A popup task comes only after the guide, once PopupTaskWaitTime (5 min) has passed since the
    // last one; one left longer than PopupTaskMaxTime (5 min) is replaced.
    [Fact]
    public void PopupTasksComeOnTheClockAfterTheGuide()
    {
        DataCenter data = OpenSave();
        data.Task.LastCompletePopupTaskTime = DateTime.Now.AddMinutes(-6);
        data.GameGuide.Phase = DataCenter.GameGuidePhase.sBeginViewFriend;
        TaskTests.MakeTaskCenter();
        string announced = null;
        TaskCenter.Current.OnNewPopupTask += name => announced = name;
        Host.Run(2f);
        Assert.False(data.Task.HavePopupTask);

        data.GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
        data.Task.LastCompletePopupTaskTime = DateTime.Now.AddMinutes(-4);
        Host.Run(2f);
        Assert.False(data.Task.HavePopupTask);

        data.Task.LastCompletePopupTaskTime = DateTime.Now.AddMinutes(-6);
        Host.Run(1f);
        Assert.NotNull(BuildPopupTaskTemplate.Tem(data.Task.CurrentPopupTask));
        Assert.Equal(data.Task.CurrentPopupTask, announced);

        // Still fresh: kept. Too old: replaced, with a new start time.
        announced = null;
        Host.Run(2f);
        Assert.Null(announced);
        data.Task.StartPopupTaskTime = DateTime.Now.AddMinutes(-6);
        Host.Run(1f);
        Assert.NotNull(announced);
        Assert.True((DateTime.Now - data.Task.StartPopupTaskTime).TotalSeconds < 5);
    }

    // A game clears only the popup task of the pen it was played for.
    [Fact]
    public void FinishingClearsOnlyTheTaskOfThatPen()
    {
        DataCenter data = OpenSave();
        data.Task.CurrentPopupTask = "PigP002";
        Common.TakeGameRewards(PageNumber.P002, Vector3.zero, "Sheep");
        Assert.Equal("PigP002", data.Task.CurrentPopupTask);
        Common.TakeGameRewards(PageNumber.P002, Vector3.zero, "Pig");
        Assert.False(data.Task.HavePopupTask);
    }
}

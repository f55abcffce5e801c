using UnityEngine;
using Xunit;

public class GuideTests : GameTest
{
    static void AssertMaskOn(Transform target)
    {
        Vector3 mask = GameGuide.Current.MaskGameObject.transform.position;
        Assert.True((mask - target.position).magnitude < 1e-4f, mask + " is not on " + target.name);
    }

    // Job 17: after the bread game the guide points at Ready; the delivery takes the short path,
    // and the hand, hidden at Ready, points at the gold the car brings back; collecting it moves
    // the guide on to the friends' farms.
    [Fact]
    public void TheGuidesDeliveryLeadsOnToTheFriendsFarms()
    {
        DataCenter data = OpenSave();
        data.GameGuide.Phase = DataCenter.GameGuidePhase.sBeginCarTaskSell;   // as P009 leaves it
        TaskTests.SetTask(("M002", 1), ("M008", 1));
        data.Repertory.AddGoods("S004", 1, Vector3.zero);
        data.Repertory.AddGoods("S007", 1, Vector3.zero);
        MakeGuidePrefab();
        TaskCenter center = TaskTests.MakeTaskCenter();
        var friend = new GameObject("ButtonFriend");
        friend.transform.parent = FindOrMake("UI Root/Screen_BottomRight").transform;
        friend.transform.localPosition = new Vector3(400, -300, 0);
        Host.Run(2.5f);
        AssertMaskOn(GameObject.Find("UI Root/Screen_Center/TaskDialog/Content/ButtonReady").transform);

        TaskTests.PressDialogButton("ButtonReady");
        Host.Run(8f);
        Assert.Equal(DataCenter.TaskStatus.Award, data.Task.CurrentTaskStatus);
        float alpha = 0f;
        for (int i = 0; i < 45; i++)
        {
            Host.RunFrame();
            alpha = Mathf.Max(alpha, GameGuide.Current.SpriteHand.color.a);
        }
        Assert.Equal(1f, alpha, 3);
        center.Car.SendMessage("OnClick");
        Host.Run(5f);
        Assert.Equal(DataCenter.GameGuidePhase.sBeginViewFriend, data.GameGuide.Phase);
        Assert.Equal(GameGuideTemplate.Tem("Home", "5").Text, GameGuide.Current.TalkLabelText.text);
        AssertMaskOn(friend.transform);
        Assert.Equal(0, data.Repertory.GetGoodsCount("S007"));
    }

    // Back home after P001 the car brings the guide's task and the guide points at it; opening the
    // decoration store at the last step ends the guide.
    [Fact]
    public void TheHomeSceneStepsToTheCarAndEndsAtTheDecorationStore()
    {
        DataCenter data = OpenSave();
        data.GameGuide.Phase = DataCenter.GameGuidePhase.sBeginCarTask;
        MakeGuidePrefab();
        HomeFarmTests.MakeHomeScene();
        Host.Run(10f);
        Assert.Equal(DataCenter.GameGuidePhase.sWaitCarTask, data.GameGuide.Phase);
        Assert.Equal(GameGuideTemplate.Tem("Home", "4").Text, GameGuide.Current.TalkLabelText.text);
        Assert.Equal("M002", data.Task.GetCurrentTaskItems()[0].TaskItemId);
        AssertMaskOn(GameObject.Find("UI Root/ToolbarCarTask/ButtonCarTask").transform);

        data.GameGuide.Phase = DataCenter.GameGuidePhase.sBeginDecorate;   // as the friend's farm leaves it
        GameObject.Find("UI Root/Screen_BottomLeft/ButtonDecorate").SendMessage("OnClick");
        Host.Run(1f);
        Assert.Equal(DataCenter.GameGuidePhase.sCompleted, data.GameGuide.Phase);
        Assert.False(GameGuide.Current.gameObject.activeSelf);
    }

    // The opening step brings no car task yet; after "click the pigsty", clicking the pig pen
    // points the guide at its P001 button.
    [Fact]
    public void AtTheOpeningTheGuidePointsFromThePigPenToItsGame()
    {
        OpenSave();
        MakeGuidePrefab();
        HomeFarmTests.MakeHomeScene();
        GameObject toolbar = GameObject.Find("UI Root/Screen_Center/ToolbarAnimal");
        string[] buttons = { "P001", "P002", "P003", "P004", "P005", "Fence" };
        for (int i = 0; i < buttons.Length; i++)
        {
            FindOrMake(toolbar, "Button" + buttons[i]).transform.localPosition = new Vector3(100 * i - 200, 100, 0);
            FindOrMake(toolbar, "Label/Label" + buttons[i]).AddComponent<UILabel>().gameObject.AddComponent<RailingToolbarLabel>();
        }
        Host.Run(1f);
        Assert.Equal(DataCenter.TaskStatus.None, DataManager.DataCenter.Task.CurrentTaskStatus);
        GameGuide.InitAndShow();

        GameObject pen = GameObject.Find("Art/scene_land/animal/an_pigpen");
        UICamera.currentTouch = new UICamera.MouseOrTouch();
        pen.SendMessage("OnPress", true);
        pen.SendMessage("OnClick");
        Host.Run(1.5f);
        AssertMaskOn(toolbar.transform.Find("ButtonP001"));
    }
}

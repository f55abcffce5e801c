/*
 * Drives achievement progress through the save that OpenSave opens, and reads the results back
 * from the save and from the dialog's widgets. The first test assembles an achievement dialog
 * prefab with its event delegate, lets a Pig reward complete A002, then runs the host while the
 * dialog opens, pays and closes. The second feeds points through a template and subtracts past
 * zero to check the clamp.
 */
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
    // Job 12: a game's reward completes an achievement; the poll opens the dialog, which pays its
    // coins once.
    [Fact]
    public void ACompletedAchievementOpensTheDialogAndPaysOnce()
    {
        var data = OpenSave();
        // The test later finds the opened dialog among this node's children, so the node carries
        // this name and sits under the UI root.
        var center = new GameObject("Screen_Center");
        center.transform.parent = MakeUIRoot().transform;

        // The dialog prefab: a row for A002 and one for A001, its coins widget and close button.
        GameObject prefab = Prefab("UI/Common/Prefabs/AchievementDialog", "Content/ButtonClose");
        prefab.transform.Find("Content/ButtonClose").gameObject.AddComponent<BoxCollider>();
        // Each row gets the progress bar, medal sprite and text label that the assertions read
        // after the dialog opens.
        foreach (string row in new[] { "A002", "A001" })
        {
            Transform r = Prefab("UI/Common/Prefabs/AchievementDialog", "Content/Scroll View/" + row + "/coins")
                .transform.Find("Content/Scroll View/" + row);
            foreach (string part in new[] { "Progress Bar", "SpriteMedal", "Text1" })
                new GameObject(part).transform.parent = r;
            r.Find("Progress Bar").gameObject.AddComponent<UISlider>();
            r.Find("SpriteMedal").gameObject.AddComponent<UISprite>();
            r.Find("Text1").gameObject.AddComponent<UILabel>();
        }
        prefab.transform.Find("Content/Scroll View").gameObject.AddComponent<UIScrollView>();
        GameObject coins = CoinsTests.FurnishCoins(Prefab("UI/Common/Prefabs/AchievementDialog", "TopRight/Coins").transform.Find("TopRight/Coins").gameObject);
        coins.SetActive(false);
        // Clicks inside the dialog go to its OnButtonClick method, and the close click at the end
        // relies on this.
        var events = prefab.AddComponent<WJNGUIEventDelegate>();
        events.EventTarget = prefab;
        events.OnClickMethod = "OnButtonClick";
        prefab.AddComponent<AchievementDialog>();

        new GameObject("AchievementCenter").AddComponent<AchievementCenter>();
        // The reward below adds one point, so 9 + 1 = 10 completes A002 and fills its progress bar
        // to 1.
        data.Achievement.SetAchievementValue("A002", 9);
        Common.TakeGameRewards(PageNumber.P001, Vector3.zero, "Pig");
        Assert.Equal(10, data.Achievement.GetAchievementValue("A002"));

        // This gives the poll time to open the dialog, which appears under Screen_Center with the
        // prefab's name.
        Host.Run(5f);
        Transform dialog = center.transform.Find("AchievementDialog");
        Transform rows = dialog.Find("Content/Scroll View");
        Assert.Equal(1f, rows.Find("A002/Progress Bar").GetComponent<UISlider>().value);
        Assert.Equal("achievement_medal_01", rows.Find("A002/SpriteMedal").GetComponent<UISprite>().spriteName);
        Assert.Equal("500", rows.Find("A001/Text1").GetComponent<UILabel>().text);
        Assert.True(data.Achievement.IsPopupCompletedDialog("A002"));
        // 620 less the 120 coins that a Pig P001 reward gives in CoinsTests leaves the 500 the
        // dialog paid.
        Assert.Equal(620, data.Coins.GetTotalCoins());
        // The extra run lets the widget's counting label reach the total.
        Host.Run(10f);
        Assert.Equal("620", dialog.Find("TopRight/Coins").GetComponent<Coins>().LabelCoins.text);

        dialog.Find("Content/ButtonClose").gameObject.SendMessage("OnClick");
        Host.Run(5f);
        // Uses == rather than Assert.Null because Unity's overloaded == reports a destroyed object
        // as null while the reference itself is not null.
        Assert.True(dialog == null);
        Assert.Null(center.transform.Find("AchievementDialog"));   // nothing left to pay: no new dialog
        // The total is still 620, so the dialog paid only once.
        Assert.Equal(620, data.Coins.GetTotalCoins());
    }

    // Progress is clamped to 0..NeedCount; every achievement a template lists gets the points.
    [Fact]
    public void ProgressStaysWithinTheNeededCount()
    {
        var data = OpenSave();
        // 100 points cap A001 at 15 and A016 at 60, and a full A001 reads as 1.
        Common.TakeGameAchievement("TaskCar", 100);
        Assert.Equal(15, data.Achievement.GetAchievementValue("A001"));
        Assert.Equal(60, data.Achievement.GetAchievementValue("A016"));
        Assert.Equal(1f, data.Achievement.GetAchievementPercentage("A001"));

        // Subtracting 20 from 15 would give -5, and the lower clamp leaves 0.
        data.Achievement.AddAchievementValue("A001", -20);
        Assert.Equal(0, data.Achievement.GetAchievementValue("A001"));
        // With no amount given, one point is added, so A001 is 1 of 15, compared to four decimal
        // places.
        Common.TakeGameAchievement("TaskCar");
        Assert.Equal(1f / 15, data.Achievement.GetAchievementPercentage("A001"), 4);
    }
}

using UnityEngine;
using Xunit;

public class CoinsTests : GameTest
{
    /// <summary>The coins widget as its prefab holds it: the icon, the flying coin, the "+N" label and the total.</summary>
    internal static GameObject FurnishCoins(GameObject go)
    {
        foreach (string child in new[] { "SpriteCoins", "SpriteCoinsAni", "LabelCoinsAni", "LabelCoins" })
        {
            var part = new GameObject(child);
            part.transform.parent = go.transform;
            if (child.StartsWith("Label"))
                part.AddComponent<UILabel>();
            else
                part.AddComponent<UISprite>();
        }
        go.AddComponent<Coins>().LabelCoins = go.transform.Find("LabelCoins").GetComponent<UILabel>();
        Prefab("UI/Common/Prefabs/SpineCoinsAni", "Ani").AddComponent<Camera>();
        return go;
    }

    // Job 4: a game's reward earns coins, spending takes them, the widget counts to the total.
    [Fact]
    public void EarnedAndSpentCoinsShowOnTheWidget()
    {
        var data = OpenSave();
        var coins = NGUITools.AddChild(MakeUIRoot(), FurnishCoins(Prefab("UI/Common/Prefabs/Coins")));
        UILabel label = coins.GetComponent<Coins>().LabelCoins;
        Assert.Equal("0", label.text);

        Common.TakeGameRewards(PageNumber.P001, Vector3.zero, "Pig");
        Host.Run(6f);
        Assert.Equal(120, data.Coins.GetTotalCoins());
        Assert.Equal("120", label.text);

        Assert.True(data.Coins.UseCoins(50));
        Host.Run(6f);
        Assert.Equal("70", label.text);
        Assert.Equal(120, data.Achievement.GetAchievementValue("A010"));   // EarnCoins
        Assert.Equal(50, data.Achievement.GetAchievementValue("A015"));    // SpentCoins
    }

    // Spending more than the total fails and keeps it; spending all of it leaves 0.
    [Fact]
    public void CoinsCannotBeOverspent()
    {
        var data = OpenSave();
        data.Coins.AddCoins(70, Vector3.zero);

        Assert.False(data.Coins.CanUseCoins(71));
        Assert.False(data.Coins.UseCoins(71));
        Assert.Equal(70, data.Coins.GetTotalCoins());
        Assert.True(data.Coins.UseCoins(70));
        Assert.Equal(0, data.Coins.GetTotalCoins());
        Assert.Equal(70, data.Achievement.GetAchievementValue("A015"));
    }

    // Common.TakeGameRewards: coins, goods, score, achievements, cool-down, popup task and task.
    [Fact]
    public void GameRewardsFollowTheGameTemplate()
    {
        var data = OpenSave();
        data.SetGameLastPlayTime("PigP001", -1000f);
        data.Task.CurrentPopupTask = "PigP001";

        Common.TakeGameRewards(PageNumber.P001, Vector3.zero, "Pig");
        Assert.Equal(120, data.Coins.GetTotalCoins());
        Assert.Equal(1, data.Repertory.GetGoodsCount("S004"));
        Assert.Equal(3, data.GetTotalScore());
        Assert.Equal(1, data.Achievement.GetAchievementValue("A002"));
        Assert.Equal(1, data.Achievement.GetAchievementValue("A017"));
        Assert.False(data.IsGameCDTimeout("PigP001"));
        Assert.False(data.Task.HavePopupTask);

        // P006 pays no coins but counts its task item; a page with no template gives nothing.
        Common.TakeGameRewards(PageNumber.P006, Vector3.zero, "Pig");
        Common.TakeGameRewards(PageNumber.HomeScene, Vector3.zero, "Pig");
        Assert.Equal(120, data.Coins.GetTotalCoins());
        Assert.Equal(7, data.GetTotalScore());
        Assert.Equal(1, data.Task.GetTaskItemValue("M001"));
    }
}

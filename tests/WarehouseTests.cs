using UnityEngine;
using Xunit;

public class WarehouseTests : GameTest
{
    // Job 9: rewarded goods fill the warehouse up to its capacity; the warehouse building's
    // dialog shows them and buys the next level with coins.
    [Fact]
    public void GoodsFillTheWarehouseAndAnUpgradeRaisesItsCapacity()
    {
        var data = OpenSave();
        FurnishMessageBox();
        var center = new GameObject("Screen_Center");
        center.transform.parent = MakeUIRoot().transform;

        // The dialog prefab: a row per goods id with its count label, and the upgrade button.
        GameObject prefab = Prefab("UI/Home/Prefabs/RepertoryDialog", "Content/Scroll View", "Content/ButtonUpgrade/Label");
        prefab.transform.Find("Content/Scroll View").gameObject.AddComponent<UIScrollView>();
        foreach (string goodsId in data.Repertory.GetGoodsIdList())
            Prefab("UI/Home/Prefabs/RepertoryDialog", "Content/Scroll View/" + goodsId + "/Label")
                .transform.Find("Content/Scroll View/" + goodsId).gameObject.AddComponent<UISprite>()
                .transform.Find("Label").gameObject.AddComponent<UILabel>();
        prefab.transform.Find("Content/ButtonUpgrade/Label").gameObject.AddComponent<UILabel>();
        prefab.transform.Find("Content/ButtonUpgrade").gameObject.AddComponent<BoxCollider>();
        var events = prefab.AddComponent<WJNGUIEventDelegate>();
        events.EventTarget = prefab;
        events.OnClickMethod = "OnButtonClick";
        prefab.AddComponent<RepertoryDialog>();

        for (int i = 0; i < 6; i++)
            Common.TakeGameRewards(PageNumber.P001, Vector3.zero, "Pig");
        Assert.Equal(5, data.Repertory.GetGoodsCount("S004"));      // level 1 holds 5
        Assert.Equal(720, data.Coins.GetTotalCoins());

        // The player taps the warehouse building; its door opens on the dialog.
        var building = new GameObject("sc_house_005");
        building.SetActive(false);
        new GameObject("sc_house_005").transform.parent = building.transform;
        building.AddComponent<Build>();
        building.SetActive(true);
        building.SendMessage("OnClick");
        Host.Run(1.5f);
        Transform dialog = center.transform.Find("RepertoryDialog(Clone)");
        Transform rows = dialog.Find("Content/Scroll View");
        Assert.Equal("5/5", rows.Find("S004/Label").GetComponent<UILabel>().text);
        Assert.Equal("storage_pig", rows.Find("S004").GetComponent<UISprite>().spriteName);
        Transform upgrade = dialog.Find("Content/ButtonUpgrade");
        Assert.Equal("600", upgrade.Find("Label").GetComponent<UILabel>().text);

        upgrade.gameObject.SendMessage("OnClick");
        Answer("ButtonYES", 1f);
        Assert.Equal(2, data.Repertory.Level);
        Assert.Equal(120, data.Coins.GetTotalCoins());
        Assert.Equal("5/10", rows.Find("S004/Label").GetComponent<UILabel>().text);
        Common.TakeGameRewards(PageNumber.P001, Vector3.zero, "Pig");
        Assert.Equal(6, data.Repertory.GetGoodsCount("S004"));

        // Too few coins for the next level: a message, no upgrade.
        upgrade.gameObject.SendMessage("OnClick");
        Assert.Equal(MessageTemplate.Tem("C002").Text, Answer("ButtonOK", 1f));
        Assert.Equal(2, data.Repertory.Level);
    }

    // Using goods is all or nothing; unsaved goods start at their default count.
    [Fact]
    public void GoodsAreUsedOnlyWhenEnoughAreHeld()
    {
        var data = OpenSave();
        Assert.Equal(1, data.Repertory.GetGoodsCount("S013"));
        Assert.False(data.Repertory.UseGoods("S013", 2));
        Assert.Equal(1, data.Repertory.GetGoodsCount("S013"));
        Assert.True(data.Repertory.UseGoods("S013", 1));
        Assert.Equal(0, data.Repertory.GetGoodsCount("S013"));
        Assert.False(data.Repertory.UseGoods("S013", 0));
    }
}

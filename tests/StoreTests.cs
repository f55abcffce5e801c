/*
 * Checks the purchase lock. An unpaid house upgrade is refused and leaves the level and coins
 * alone; after the unlock is marked bought, the same clicks upgrade the house. A hand-built house
 * and toolbar stand in for the scene's own, and the store prompt is answered through Answer. The
 * second test checks Store.ShowDialog's callback on decline and how IsInAppPurchased treats the
 * unlock product against a single id.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    // Job 19: the house's level 3 is locked while unpaid; the unlock purchase opens it.
    [Fact]
    public void HouseUpgradeStaysLockedUntilTheUnlockIsBought()
    {
        var data = OpenSave();
        FurnishMessageBox();
        data.HomeHouseLevel = 2;
        data.Coins.AddCoins(6000, Vector3.zero, false, false, false);

        // The scene's house with its level parts, and the upgrade toolbar under Screen_Center.
        var center = new GameObject("Screen_Center");
        center.transform.parent = MakeUIRoot().transform;
        var toolbar = new GameObject("ToolbarHouseUpgrade");
        toolbar.transform.parent = center.transform;
        foreach (string part in new[] { "HouseBoard1", "HouseBoard2", "HouseBoard3", "HouseBoard3/House", "HouseBoard3/ButtonLock", "ButtonUpgrade", "ButtonUpgrade/Coins" })
        {
            // The object is named for the last path segment and parented to the object its prefix
            // names. For "HouseBoard3/ButtonLock" that gives "ButtonLock" under HouseBoard3, so
            // each parent must come earlier in the list.
            var go = new GameObject(part.Substring(part.LastIndexOf('/') + 1));
            go.transform.parent = part.Contains("/") ? toolbar.transform.Find(part.Remove(part.LastIndexOf('/'))) : toolbar.transform;
            if (part.EndsWith("Coins")) go.AddComponent<UILabel>(); else go.AddComponent<UISprite>();
        }
        toolbar.AddComponent<WJNGUIEventDelegate>();
        toolbar.AddComponent<WJNGUIFollow3D>();
        toolbar.SetActive(false);
        var house = new GameObject("sc_house_001");
        // The house stays inactive until its level parts exist, so HomeHouse wakes with them in
        // place.
        house.SetActive(false);
        foreach (string part in new[] { "sc_house_001_LV1", "sc_house_001_LV2", "sc_house_001_LV3", "sc_house_001_particle_LV3" })
        {
            var go = new GameObject(part);
            go.transform.parent = house.transform;
            go.AddComponent<Animation>();
            go.SetActive(part.EndsWith("LV1"));
        }
        house.AddComponent<HomeHouse>();
        house.SetActive(true);
        Host.RunFrame();

        house.SendMessage("OnClick");
        Host.Run(1.5f);
        Assert.True(toolbar.activeSelf);
        // While locked, the cost label reads "Lock" instead of a price.
        Assert.Equal("Lock", toolbar.transform.Find("ButtonUpgrade/Coins").GetComponent<UILabel>().text);

        GameObject upgrade = toolbar.transform.Find("ButtonUpgrade").gameObject;
        Click(upgrade, house, "OnToolbarHouseClick");
        Assert.Equal("Unlock everything for $2.99?", Answer("ButtonYES", 1f));
        Assert.Equal(2, data.HomeHouseLevel);              // the store's answer: not bought
        Assert.Equal(6000, data.Coins.GetTotalCoins());

        Services.Billing.MarkPurchasedForTest(Common.GetLockIapId("_unlockAll_"));
        Click(upgrade, house, "OnToolbarHouseClick");
        Answer("ButtonYES", 1f);
        // Time for the upgrade to finish before the level and the active parts are checked.
        Host.Run(2.5f);
        Assert.Equal(3, data.HomeHouseLevel);
        Assert.Equal(0, data.Coins.GetTotalCoins());
        Assert.True(house.transform.Find("sc_house_001_LV3").gameObject.activeSelf);
    }

    // The lock rules: only the unlock product (or, with checkAll off, the product itself) unlocks;
    // declining the store calls back with nothing bought.
    [Fact]
    public void OnlyABoughtProductUnlocks()
    {
        OpenSave();
        MakeUIRoot();
        FurnishMessageBox();
        bool closed = false;
        Store.ShowDialog(() => closed = true);
        Answer("ButtonNO", 1f);
        Assert.True(closed);
        Assert.False(Common.IsInAppPurchasedAny());

        Services.Billing.MarkPurchasedForTest("com.example.farm.unlockall");
        Assert.True(Common.IsInAppPurchasedAny());
        // With the unlock product bought, any id counts as bought by default; with checkAll false,
        // only the id itself counts.
        Assert.True(Common.IsInAppPurchased("other"));
        Assert.False(Common.IsInAppPurchased("other", false));
    }
}

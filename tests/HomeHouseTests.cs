/*
 * Tests house upgrades, their coin checks and the paid lock, and that tapping a building opens its
 * game. The constructor opens a save with the guide completed. OpenHome builds the home scene and
 * then adds the house's inactive level 2 and 3 parts, the inactive upgrade toolbar and the
 * inactive bread machine toolbar. PressUpgrade taps the house and clicks the upgrade button
 * through the toolbar's own delegate, so it needs OpenHome first. Each test then answers the
 * message box and checks the level, the coins and the visible part.
 */
using UnityEngine;
using Xunit;
using static HomeFarmTests;

public class HomeHouseTests : GameTest
{
    /// <summary>
    /// Both fields are set for each test: m_data by the constructor and m_house by OpenHome.
    /// </summary>
    DataCenter m_data;
    GameObject m_house;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from a freshly opened save.
    /// </summary>
    public HomeHouseTests()
    {
        m_data = OpenSave();
        m_data.GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
    }

    // The home scene of HomeFarmTests with the house's level parts and its upgrade toolbar.
    void OpenHome()
    {
        MakeHomeScene();
        m_house = FindOrMake("Art/scene_land/sc_house/sc_house_001");
        for (int i = 2; i <= 3; i++)
        {
            // The higher level parts and their particles start hidden; an upgrade is expected to
            // show the next one.
            FindOrMake(m_house, "sc_house_001_LV" + i).AddComponent<Animation>().gameObject.SetActive(false);
            FindOrMake(m_house, "sc_house_001_particle_LV" + i).SetActive(false);
        }
        GameObject bar = FindOrMake("UI Root/Screen_Center/ToolbarHouseUpgrade");
        bar.AddComponent<WJNGUIEventDelegate>().OnClickMethod = "OnToolbarHouseClick";
        bar.AddComponent<WJNGUIFollow3D>();
        for (int i = 1; i <= 3; i++)
            FindOrMake(bar, "HouseBoard" + i).AddComponent<UISprite>();
        FindOrMake(bar, "HouseBoard3/House").AddComponent<UISprite>();
        FindOrMake(bar, "HouseBoard3/ButtonLock");
        FindOrMake(bar, "ButtonUpgrade/Coins").AddComponent<UILabel>();
        bar.SetActive(false);
        // FindOrMake returns ButtonMachine, so its parent is the ToolbarMachine001 toolbar itself.
        GameObject machineBar = FindOrMake("UI Root/Screen_Center/ToolbarMachine001/ButtonMachine").transform.parent.gameObject;
        machineBar.AddComponent<WJNGUIFollow3D>();
        machineBar.SetActive(false);
        Host.Run(1f);
    }

    // A tap on the house, and once it has shaken, the upgrade button of the toolbar it shows.
    void PressUpgrade()
    {
        m_house.SendMessage("OnClick");
        Host.Run(1.5f);
        var events = GameObject.Find("UI Root/Screen_Center/ToolbarHouseUpgrade").GetComponent<WJNGUIEventDelegate>();
        // The click goes to the target and method that the delegate holds, just as a real tap
        // would reach them.
        Click(events.transform.Find("ButtonUpgrade").gameObject, events.EventTarget, events.OnClickMethod);
    }

    // Job 8: the house is upgraded for the level's price and its next part appears.
    [Fact]
    public void UpgradingTheHouseCostsItsPriceAndShowsTheNextLevel()
    {
        // 5000 coins less the level 2 price leaves the 1000 checked below, so that upgrade costs
        // 4000.
        m_data.Coins.AddCoins(5000, Vector3.zero, false, false, false);
        OpenHome();

        PressUpgrade();
        Answer("ButtonYES");
        Host.Run(2.5f);

        Assert.Equal(2, m_data.HomeHouseLevel);
        Assert.Equal(1000, m_data.Coins.GetTotalCoins());
        Assert.True(m_house.transform.Find("sc_house_001_LV2").gameObject.activeSelf);
    }

    // Short coins upgrade nothing, and level 3 waits for the purchase, then costs 6000.
    [Fact]
    public void ShortCoinsAndTheUnpaidLockKeepTheLevel()
    {
        m_data.Coins.AddCoins(3000, Vector3.zero, false, false, false);
        OpenHome();
        PressUpgrade();
        // 3000 coins is short of the 4000 price, so the level stays at 1.
        Assert.Equal("Sorry, the coins are not enough. Hurry to earn more!", Answer("ButtonOK"));
        Assert.Equal(1, m_data.HomeHouseLevel);

        // 3000 plus 13000 makes 16000, and the upgrade to level 2 leaves 12000.
        m_data.Coins.AddCoins(13000, Vector3.zero, false, false, false);
        PressUpgrade();
        Answer("ButtonYES");
        Host.Run(2.5f);
        Assert.Equal(2, m_data.HomeHouseLevel);

        PressUpgrade();
        Assert.StartsWith("Unlock everything", Answer("ButtonNO"));
        Assert.Equal(2, m_data.HomeHouseLevel);
        // The refused level 3 upgrade takes no coins.
        Assert.Equal(12000, m_data.Coins.GetTotalCoins());

        // Once the unlock-all purchase is recorded, the upgrade to level 3 goes through: 12000
        // less 6000 leaves 6000.
        Services.Billing.MarkPurchasedForTest(Common.GetLockIapId("_unlockAll_"));
        PressUpgrade();
        Answer("ButtonYES");
        Host.Run(2.5f);
        Assert.Equal(3, m_data.HomeHouseLevel);
        Assert.Equal(6000, m_data.Coins.GetTotalCoins());
    }

    // Job 8: a tapped building with a game shows its toolbar once it has shaken, and the
    // toolbar's button opens the game.
    [Fact]
    public void TappingTheBakeryOpensItsToolbarAndItsGame()
    {
        OpenHome();
        GameObject bread = GameObject.Find("Art/scene_land/sc_machine/sc_machine_001");

        bread.SendMessage("OnClick");
        Host.Run(1.5f);
        GameObject bar = GameObject.Find("UI Root/Screen_Center/ToolbarMachine001");
        Assert.Equal(bread.GetComponent<Build>(), Build.ShowingToolbarBuild);

        // The click calls OnToolbarBuildClick on the bread machine; one frame later the loading
        // scene is active, with P009Scene as its target.
        Click(bar.transform.Find("ButtonMachine").gameObject, bread, "OnToolbarBuildClick");
        Host.RunFrame();
        Assert.Equal("P009Scene", GetStatic(typeof(LoadingScene), "ToSceneName"));
        Assert.Equal("LoadingScene", Application.loadedLevelName);
    }
}

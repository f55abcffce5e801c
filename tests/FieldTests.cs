/*
 * Tests a plant field through its toolbars. MakeLand builds the UI root, three hidden toolbars
 * under Screen_Center and a land object with RailingPlantLand, then runs one frame. Each test taps
 * the land to show a toolbar, then sends OnToolbarClick with a button made current by Click. To
 * move the plant between growth stages, it sets PlantStartTime back and runs the clock. MakeLand
 * also fills m_center, which ToolbarShown reads, so MakeLand must run first in every test.
 */
using System;
using UnityEngine;
using Xunit;

public class FieldTests : GameTest
{
    /// <summary>
    /// Screen_Center, the parent of the toolbars; it is set by MakeLand and is null before MakeLand
    /// runs.
    /// </summary>
    GameObject m_center;

    // A field as HomeScene sets it up, with the plant toolbars that the scene holds.
    RailingPlantLand MakeLand(int landNo)
    {
        // The save opens first, since every test reads DataManager.DataCenter.LandPlant right
        // after MakeLand returns.
        OpenSave();
        m_center = new GameObject("Screen_Center");
        m_center.transform.parent = MakeUIRoot().transform;
        // These are the names that ToolbarShown looks up. Each toolbar starts inactive, so an
        // active one shows which toolbar a tap turned on.
        foreach (string name in new[] { "ToolbarPlant", "ToolbarPlantBroom", "ToolbarPlantProgress" })
        {
            var toolbar = new GameObject(name);
            toolbar.transform.parent = m_center.transform;
            toolbar.AddComponent<WJNGUIFollow3D>();
            toolbar.AddComponent<WJNGUIEventDelegate>();
            toolbar.SetActive(false);
        }
        GameObject progress = m_center.transform.Find("ToolbarPlantProgress").gameObject;
        // The slider that the growing-plant test reads after the progress toolbar is shown.
        progress.AddComponent<RailingToolbarProgress>().Slider = progress.AddComponent<UISlider>();

        new GameObject("DecorateMoveUp").AddComponent<DecorateMoveUp>();

        // The land number is appended to the name, so landNo 1 gives "sc_field_01".
        var land = new GameObject("sc_field_0" + landNo);
        // The dirty-field test checks that this child is active.
        new GameObject("rubbish").transform.parent = land.transform;
        land.AddComponent<Decorate>().IsBuild = true;
        var railing = land.AddComponent<RailingPlantLand>();
        railing.LandNo = landNo;
        // Runs one frame so that the components added here run before a test taps the land.
        Host.RunFrame();
        return railing;
    }

    bool ToolbarShown(string name)
    {
        // Reads activeSelf, the toolbar's own flag, so the result does not depend on whether its
        // parents are active.
        return m_center.transform.Find(name).gameObject.activeSelf;
    }

    // Job 14: sow wheat, let it grow by the clock, reap it for coins and wheat.
    [Fact]
    public void WheatIsSownGrowsByTheClockAndIsReapedForCoinsAndGoods()
    {
        // The ripe plant's prefab plays a clip (the reward waits for its end); the ripe effect emits.
        Prefab("Entity/Plant/Prefab/plant_wheat_003").AddComponent<Animation>().clip = new AnimationClip { name = "reap" };
        Prefab("Particles/plantdone/plantdone").AddComponent<ParticleEmitter>();
        RailingPlantLand land = MakeLand(1);
        DataCenter.LandPlantData data = DataManager.DataCenter.LandPlant(1);

        Tap(land);
        Assert.True(ToolbarShown("ToolbarPlant"));
        Click(new GameObject("ButtonWheat"), land.gameObject, "OnToolbarClick");
        Assert.Equal(DataCenter.LandStatus.Plant, data.LandStatus);
        Assert.Equal(DataCenter.PlantStatus.Seed, data.PlantStatus);
        Assert.Equal("plant_wheat", data.PlantName);

        // Running 1.1 s lets the land recheck the elapsed time: 100 s back gives Middle, and 130 s
        // back gives Mature.
        data.PlantStartTime = DateTime.Now.AddSeconds(-100);
        Host.Run(1.1f);
        Assert.Equal(DataCenter.PlantStatus.Middle, data.PlantStatus);
        data.PlantStartTime = DateTime.Now.AddSeconds(-130);
        Host.Run(1.1f);
        Assert.Equal(DataCenter.PlantStatus.Mature, data.PlantStatus);
        Assert.NotNull(land.transform.Find("plantdone"));

        data.LandDirtyCleanTime = DateTime.Now;   // cleaned just now: the land cannot turn dirty
        // Coins are read before the tap, so the check counts a gain of exactly 50.
        int coins = DataManager.DataCenter.Coins.GetTotalCoins();
        Tap(land);
        Host.Run(2.5f);

        Assert.Equal(coins + 50, DataManager.DataCenter.Coins.GetTotalCoins());
        Assert.Equal(1, DataManager.DataCenter.Repertory.GetGoodsCount("S003"));
        // After the reap, the land is empty again and its "plant" child is gone.
        Assert.Equal(DataCenter.LandStatus.None, data.LandStatus);
        Assert.Null(land.transform.Find("plant"));
    }

    // Growth stages by elapsed time; a growing plant shows its progress and is not reaped.
    [Fact]
    public void AGrowingPlantShowsItsStageAndProgressAndIsNotReaped()
    {
        RailingPlantLand land = MakeLand(3);
        DataCenter.LandPlantData data = DataManager.DataCenter.LandPlant(3);
        Click(new GameObject("ButtonCorn"), land.gameObject, "OnToolbarClick");   // no toolbar shown: ignored
        Assert.Equal(DataCenter.LandStatus.None, data.LandStatus);

        Tap(land);
        Click(new GameObject("ButtonCorn"), land.gameObject, "OnToolbarClick");
        // For corn, 40 s back is still Seed and 60 s back is Small.
        data.PlantStartTime = DateTime.Now.AddSeconds(-40);
        Host.Run(1.1f);
        Assert.Equal(DataCenter.PlantStatus.Seed, data.PlantStatus);
        data.PlantStartTime = DateTime.Now.AddSeconds(-60);
        Host.Run(1.1f);
        Assert.Equal(DataCenter.PlantStatus.Small, data.PlantStatus);

        Tap(land);
        Host.RunFrame();
        Assert.True(ToolbarShown("ToolbarPlantProgress"));
        Assert.InRange(m_center.GetComponentInChildren<UISlider>().value, 0.5f, 0.52f);   // 61 of 120 s
        // The sickle is used on a Small plant: after 2 s the land still holds it and no S001 goods
        // were added.
        Click(new GameObject("ButtonSickle"), land.gameObject, "OnToolbarClick");
        Host.Run(2f);
        Assert.Equal(DataCenter.LandStatus.Plant, data.LandStatus);
        Assert.Equal(0, DataManager.DataCenter.Repertory.GetGoodsCount("S001"));
    }

    // Field 2 starts dirty: it shows rubbish and its broom opens the clean-up game for it.
    [Fact]
    public void TheDirtyFieldOffersTheBroomThatOpensTheCleanUpGame()
    {
        RailingPlantLand land = MakeLand(2);
        // Field 2 shows its rubbish right after MakeLand, before any tap.
        Assert.True(land.transform.Find("rubbish").gameObject.activeSelf);

        Tap(land);
        Assert.True(ToolbarShown("ToolbarPlantBroom"));
        Assert.False(ToolbarShown("ToolbarPlant"));
        Click(new GameObject("ButtonBroom"), land.gameObject, "OnToolbarClick");

        // The GameTest constructor empties SceneParam, so this value comes from the broom click.
        // ToSceneName is read through reflection.
        Assert.Equal("2", PBase.SceneParam);
        Assert.Equal("P007Scene", GetStatic(typeof(LoadingScene), "ToSceneName"));
    }
}

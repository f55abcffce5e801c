/*
 * Tests for the P007 field game. MakeScene builds the named objects the scene looks up: the
 * bucket, the rubbish, the shovel, the earth, the hole, the worms and their paths. It also picks
 * the land through PBase.SceneParam and hangs the insecticide under the UI root. Each test then
 * drives the game by placing objects on trigger points, sending drags and running timed frames. It
 * checks coins, land status and which objects still exist.
 */
using Holoville.HOTween.Path;
using UnityEngine;
using Xunit;

public class P007Tests : GameTest
{
    /// <summary>
    /// No frame runs here, so a test can read the starting coins or add objects before its first
    /// Host.Run.
    /// </summary>
    P007Scene MakeScene(string land)
    {
        OpenSave();
        var uiRoot = MakeUIRoot();
        FurnishGamePrefabs();
        foreach (string animal in new[] { "pig", "cow", "sheep" })
            Prefab("Entity/Prefab/an_" + animal + "_001_lod").AddComponent<Animation>();
        // The land number is a string; "2" makes the first test's checks read LandPlant(2).
        PBase.SceneParam = land;
        Obj("point", Obj("sc_bucket_002"));
        Obj("sc_p007_deadgrass_03", Obj("rubbish")).AddComponent<MeshRenderer>();
        Obj("bd", Obj("sc_shovel_1")).transform.parent.gameObject.AddComponent<Animation>();
        Obj("sc_field_earth_00", Obj("earth"));
        Obj("sc_p007_hole_00", Obj("hole"));
        Obj("worm0", Obj("worm"));
        // The two worm paths run opposite ways between the origin and one unit to the right.
        Obj("WormPath1").AddComponent<HOPath>().Points = new[] { Vector3.zero, Vector3.right };
        Obj("WormPath2").AddComponent<HOPath>().Points = new[] { Vector3.right, Vector3.zero };

        var scene = new GameObject("P007Scene").AddComponent<P007Scene>();
        var insecticide = new GameObject("Insecticide");
        insecticide.transform.parent = uiRoot.transform;
        scene.Insecticide = insecticide.AddComponent<P007Insecticide>();
        scene.Insecticide.TriggerPoint = new GameObject("point");
        scene.Insecticide.TriggerPoint.transform.parent = insecticide.transform;
        scene.Insecticide.Effect = new GameObject("effect").AddComponent<ParticleControl>();
        return scene;
    }

    // Brings the named object under the shovel's blade, as the player's drag does.
    static void UnderShovel(string name)
    {
        // This only moves the object; the test still sends the shovel its drag.
        GameObject.Find(name).transform.position = GameObject.Find("bd").transform.position;
    }

    // Job 26: the land cleared, the holes filled and every worm killed complete the game; going
    // home pays the reward and resets that field.
    [Fact]
    public void PloughingTheFieldAndKillingItsWormsCompletesTheGame()
    {
        var scene = MakeScene("2");
        int coins = DataManager.DataCenter.Coins.GetTotalCoins();
        Assert.Equal(DataCenter.LandStatus.Dirty, DataManager.DataCenter.LandPlant(2).LandStatus);
        Host.Run(1f);

        GameObject grass = GameObject.Find("sc_p007_deadgrass_03");
        Drag(grass);
        Host.Run(1f);
        // The grass is first dragged in place, then set on the trashcan's trigger point and
        // dragged again.
        grass.transform.position = scene.Trashcan.TriggerPoint.transform.position;
        Drag(grass);
        Host.Run(2.5f);
        Assert.Null(GameObject.Find("sc_p007_deadgrass_03"));

        UnderShovel("earth");
        Drag(scene.Shovel.gameObject);
        Host.Run(1.5f);
        Assert.Equal(P007ShovelState.TakeOver, scene.Shovel.State);
        UnderShovel("sc_p007_hole_00");
        // A zero drag with the hole now under the blade; the position matters here, not the
        // distance.
        scene.Shovel.SendMessage("OnDrag", Vector2.zero);
        Host.Run(4f);
        Assert.Empty(scene.SoilHoles);

        Drag(scene.Insecticide.gameObject);
        Host.Run(8f);

        // The same reward of 90 coins is checked in both tests.
        Assert.Equal(coins + 90, DataManager.DataCenter.Coins.GetTotalCoins());
        Assert.Equal(DataCenter.LandStatus.None, DataManager.DataCenter.LandPlant(2).LandStatus);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
    }

    // A replay rolls for each task; when every roll skips, the worm task still plays. A worm dies
    // after 0.3s under the spray, one sprayed less lives on, and the last to die completes the page.
    [Fact]
    public void ReplayAlwaysHasWormsAndTheLastDeadWormCompletesIt()
    {
        Singleton<UserData>.Instance.SetValue("IsP007Runned", true);
        // With seed 6 the rubbish and earth tasks are skipped, as the two asserts after the first
        // frame show.
        Random.seed = 6;
        var scene = MakeScene("1");
        GameObject far = Obj("worm1", GameObject.Find("worm"));
        // At y 3, worm1 stays out of the spray that kills worm0.
        far.transform.position = new Vector3(0, 3, 10);
        int coins = DataManager.DataCenter.Coins.GetTotalCoins();
        Host.Run(1f);
        Assert.Null(GameObject.Find("rubbish"));
        Assert.Null(GameObject.Find("earth"));

        Drag(scene.Insecticide.gameObject);
        Host.Run(0.1f);
        // The press ends after 0.1s, so worm0 must still be alive.
        scene.Insecticide.SendMessage("OnPress", false);
        Host.Run(1f);
        Assert.NotNull(GameObject.Find("worm0"));

        Drag(scene.Insecticide.gameObject);
        Host.Run(1f);
        Assert.Null(GameObject.Find("worm0"));
        Assert.NotNull(GameObject.Find("worm1"));

        // Once worm1 is moved level with the spray, a zero drag keeps spraying without a new
        // press.
        far.transform.position = new Vector3(0, 0, 10);
        scene.Insecticide.SendMessage("OnDrag", Vector2.zero);
        Host.Run(6f);
        Assert.Equal(coins + 90, DataManager.DataCenter.Coins.GetTotalCoins());
    }
}

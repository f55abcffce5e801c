/*
 * Tests the P002 pen-cleaning game: rubbish into the bucket, washing the soil, mending and nailing
 * the fence, and the replay's random stages. MakeScene opens a save and sets the animal as the
 * scene parameter. It then makes the named objects the scene looks up, adds P002Scene and gives it
 * its water pie and colliders. The tests drive it with drags and Host.Run, then check the
 * Trashcan, DirtySoil and Fences that the scene fills in, along with the popup task, the coins and
 * the saved replay flag.
 */
using UnityEngine;
using Xunit;

public class P002Tests : GameTest
{
    P002Scene MakeScene(string animal)
    {
        OpenSave();
        var uiRoot = MakeUIRoot();
        FurnishGamePrefabs();
        // The model prefab path uses the lowercase animal name: "Pig" gives
        // "Entity/Prefab/an_pig_001_lod".
        Prefab("Entity/Prefab/an_" + animal.ToLower() + "_001_lod").AddComponent<Animation>();
        PBase.SceneParam = animal;
        // The bucket's point child sits at (0, 3, 10).
        Obj("point", Obj("sc_bucket_002")).transform.position = new Vector3(0, 3, 10);
        Obj("sc_p002_rubbish_2").AddComponent<MeshRenderer>();
        Obj("sc_p002_dust_0", collider: true).AddComponent<MeshRenderer>();
        foreach (string n in new[] { "04", "03", "02" })
        {
            // Only board 04 gets a collider of its own; boards 03 and 02 get separate point
            // objects with colliders, and those are what the tests drag. Each board's _1 copy at
            // (0, 2, 10) marks where it belongs.
            Obj("sc_p002_fence_" + n, collider: n == "04");
            Obj("sc_p002_fence_" + n + "_1").transform.position = new Vector3(0, 2, 10);
            if (n != "04")
                Obj("sc_p002_fence_" + n + "_point", collider: true);
        }
        // Board 03's place is turned 90 degrees about z, and the full-game test expects the mended
        // board 03 to end at that angle.
        GameObject.Find("sc_p002_fence_03_1").transform.rotation = Quaternion.Euler(0, 0, 90);
        foreach (string n in new[] { "p002_hammer_01", "p002_hammer_02" })
            Obj("pasted__polySurface5", Obj(n, collider: true)).AddComponent<MeshRenderer>();
        Obj("hammer_position").transform.position = new Vector3(0, -1, 10);
        Obj("hammer_prompt_position");
        Obj("CameraTransform1"); Obj("CameraTransform2"); Obj("CameraBeginTransform");
        Camera.main.transform.position = Vector3.zero;

        // P002Scene is added on an active object, but its fields below are all set before Host.Run
        // plays any frame.
        var scene = new GameObject("P002Scene").AddComponent<P002Scene>();
        var pie = new GameObject("WaterPie");
        pie.transform.parent = uiRoot.transform;
        scene.WaterPie = pie.AddComponent<P002WaterPie>();
        scene.WaterPie.Item = pie.AddComponent<DragItem>();
        new GameObject("effect").AddComponent<ParticleEmitter>().transform.parent = pie.transform;
        new GameObject("point0").transform.parent = pie.transform;
        scene.RubCollider = new GameObject("RubCollider");
        scene.BackCollider = new GameObject("BackCollider");
        return scene;
    }

    // Job 22: rubbish into the bucket, the soil washed, the fences mended and knocked in complete
    // the game: the pen's popup task is cleared and the reward paid.
    [Fact]
    public void CleaningThePenAndMendingItsFenceCompletesTheGame()
    {
        var scene = MakeScene("Pig");
        // The popup task is set after MakeScene and before the first frame, so the game sees it
        // from the start.
        DataManager.DataCenter.Task.CurrentPopupTask = "PigP002";
        int coins = DataManager.DataCenter.Coins.GetTotalCoins();
        Host.Run(1.5f);

        GameObject rubbish = GameObject.Find("sc_p002_rubbish_2");
        // The rubbish is moved onto the trash can's trigger point before it is dragged, which
        // makes the drag end at the bucket's mouth.
        rubbish.transform.position = scene.Trashcan.TriggerPoint.transform.position;
        Drag(rubbish);
        Host.Run(2.5f);
        Assert.Null(GameObject.Find("sc_p002_rubbish_2"));

        Drag(scene.WaterPie.Item.gameObject);
        // One hundred zero-length drags of the water pie are enough to clear the first patch of
        // dirty soil.
        for (int i = 0; i < 100; i++)
            scene.WaterPie.Item.SendMessage("OnDrag", Vector2.zero);
        Assert.True(scene.DirtySoil[0].IsClear());
        Host.Run(1f);

        GameObject fence = GameObject.Find("sc_p002_fence_04");
        // Board 04 is moved onto its place first; boards 03 and 02 are mended by dragging their
        // points.
        fence.transform.position = GameObject.Find("sc_p002_fence_04_1").transform.position;
        Drag(fence);
        Drag(GameObject.Find("sc_p002_fence_03_point"));
        Drag(GameObject.Find("sc_p002_fence_02_point"));
        Host.Run(3f);
        Assert.All(scene.Fences, f => Assert.True(f.IsReplaced));
        Assert.Equal(90f, GameObject.Find("sc_p002_fence_03").transform.eulerAngles.z, 1);

        GameObject hammer = GameObject.Find("p002_hammer_01");
        hammer.transform.position = GameObject.Find("hammer_position").transform.position;
        Drag(hammer);
        Host.Run(2f);
        Drag(GameObject.Find("p002_hammer_02"));
        Host.Run(6f);

        Assert.Equal(string.Empty, DataManager.DataCenter.Task.CurrentPopupTask);
        // The game pays a reward of 90 coins on top of whatever the save already held.
        Assert.Equal(coins + 90, DataManager.DataCenter.Coins.GetTotalCoins());
        Assert.True((bool)Singleton<UserData>.Instance.GetValue("IsP002Runned", false));
    }

    // The bucket opens while a piece of rubbish is held and closes when it is let go; a piece let
    // go away from its mouth stays out.
    [Fact]
    public void RubbishLetGoAwayFromTheBucketStaysOut()
    {
        var scene = MakeScene("Pig");
        Host.Run(1.5f);
        GameObject rubbish = GameObject.Find("sc_p002_rubbish_2");
        Drag(rubbish);
        // The bucket is open only while the rubbish is held: releasing the press closes it again.
        Assert.Equal(P002TrashcanState.open, scene.Trashcan.State);
        rubbish.SendMessage("OnPress", false);
        Assert.Equal(P002TrashcanState.close, scene.Trashcan.State);
        Host.Run(2f);
        Assert.NotNull(GameObject.Find("sc_p002_rubbish_2"));
        Assert.NotNull(GameObject.Find("sc_p002_dust_0"));
        // No fences exist yet, because the game never got past the rubbish.
        Assert.Empty(scene.Fences);
    }

    // A replay rolls for each stage; when every roll skips, the fence stage still plays. A board
    // mends only when it reaches its place, and the nailing waits for every board.
    [Fact]
    public void ReplayAlwaysMendsTheFenceAndNailingWaitsForEveryBoard()
    {
        // The flag marks the game as already played, and seed 4 fixes the rolls that decide which
        // stages run.
        Singleton<UserData>.Instance.SetValue("IsP002Runned", true);
        Random.seed = 4;
        var scene = MakeScene("Sheep");
        Host.Run(1.5f);
        // With this seed the rubbish, the bucket and the dust are all skipped, yet the three
        // fences still appear.
        Assert.Null(GameObject.Find("sc_p002_rubbish_2"));
        Assert.Null(GameObject.Find("sc_bucket_002"));
        Assert.Null(GameObject.Find("sc_p002_dust_0"));
        Assert.Equal(3, scene.Fences.Count);

        GameObject fence = GameObject.Find("sc_p002_fence_04");
        Drag(fence, true);
        Drag(GameObject.Find("sc_p002_fence_03_point"));
        Host.Run(3f);
        // Board 04 was not moved onto its place, so it stays unmended at y 0 and no hammer is set
        // up.
        Assert.False(scene.Fences[0].IsReplaced);
        Assert.Equal(0f, fence.transform.position.y, 3);
        Assert.Null(GameObject.Find("p002_hammer_01").GetComponent<P002Hammer>());

        fence.transform.position = GameObject.Find("sc_p002_fence_04_1").transform.position;
        Drag(fence);
        Drag(GameObject.Find("sc_p002_fence_02_point"));
        Host.Run(3f);
        // Once every board is in place, the first hammer gets exactly one P002Hammer.
        Assert.Single(GameObject.Find("p002_hammer_01").GetComponents<P002Hammer>());
    }
}

/*
 * Drives the P010 feed game in the test host and checks what it leaves behind in the save data and
 * the scene hierarchy. MakeScene builds the object tree the scene component looks up and wires the
 * panel, slider and dialog into a P010Scene before it wakes. Each test opens a save and sets
 * purchase and task state. It may call Common.OpenGame to set the scene parameters, then builds
 * the scene. Time advances with Host.Run while input arrives through SendMessage and Touch. Recipe
 * reads the scene's private recipe by reflection, and the first test reads per-plant counts from
 * that recipe by field name.
 */
using UnityEngine;
using Xunit;

public class P010Tests : GameTest
{
    /// <summary>
    /// These names are used twice: as the row objects under the shelf, and as field names of
    /// P010FeedTemplate read by reflection in the first test. A name must match in both places or
    /// the lookup fails at run time.
    /// </summary>
    static readonly string[] Plants = { "Corn", "Carrot", "Wheat", "Apple", "Potato" };

    /// <summary>
    /// Set by MakeScene, so every test calls MakeScene before Recipe or before reading the scene's
    /// fields.
    /// </summary>
    P010Scene m_scene;

    // The objects the P010 scene file holds: the feed machine (its door ahead of the main
    // camera), the bag, the basket of plants, the feed panel, the progress bar, the dialog.
    void MakeScene()
    {
        var uiRoot = MakeUIRoot().transform;
        FurnishGamePrefabs();
        Prefab("UI/Common/Prefabs/LockedMask").AddComponent<WJNGUIEventDelegate>();
        FurnishMessageBox();

        Make("make_feed").AddComponent<ParticleEmitter>();
        var art = Make("Art").transform;
        var machine = Make("sc_machine_003", art);
        machine.AddComponent<Animation>();
        var door = Make("door", machine.transform);
        door.AddComponent<BoxCollider>();
        door.transform.position = new Vector3(0, 0, 10);
        Make("hand", machine.transform);
        var bag = Make("sc_machine_003_bag", art);
        bag.AddComponent<Animation>();
        foreach (string part in new[] { "polySurface53", "polySurface55", "polySurface56", "polySurface57" })
            Make(part, bag.transform).SetActive(part == "polySurface53");
        var shelf = Make("shelf", Make("sc_basket", art).transform).transform;
        foreach (string plant in Plants)
        {
            var row = Make(plant, shelf).transform;
            // Three plants per row. The first test touches children 0 to need-1, so a recipe count
            // above 3 makes GetChild go out of bounds.
            for (int i = 1; i <= 3; i++)
            {
                var go = Make("plant_" + plant, row);
                go.transform.position = new Vector3(0, 0, 5);
                go.AddComponent<MeshRenderer>();
            }
        }
        Make("plane", Make("DragCollider").transform);

        var panel = MakeRecipePanel("FeedPanel", "Plant", uiRoot);
        var slider = Make("SliderProgress", uiRoot).AddComponent<UISlider>();
        var dialog = MakeSelectDialog("SelectFeedDialog", uiRoot, "Pig", "Cow", "Sheep");

        var scene = Make("P010Scene");
        // The object is inactive while the component is added, so its Awake and OnEnable wait
        // until SetActive(true) below. By then the panel, slider and dialog fields are filled in.
        scene.SetActive(false);
        m_scene = scene.AddComponent<P010Scene>();
        m_scene.FeedPanel = panel;
        m_scene.SliderProgress = slider;
        m_scene.SelectFeedDialog = dialog;
        // Routes the dialog's button clicks to the scene object; the third test's ButtonSheep
        // click depends on this.
        dialog.GetComponent<WJNGUIEventDelegate>().EventTarget = scene;
        scene.SetActive(true);
        BeginTouch();
        // One frame lets the scene's first-frame setup run before the test goes on.
        Host.RunFrame();
    }

    P010FeedTemplate Recipe()
    {
        // Reads a private field by name. A rename or a type change breaks it only when the test
        // runs, not when it compiles.
        return (P010FeedTemplate)GetField(m_scene, "m_feedTemplate");
    }

    // Job 28: the pig's feed, in the pig's bag, mixed and cranked, goes home with the pig pen's
    // callback; the home farm then feeds the pigs with it.
    [Fact]
    public void FinishedFeedGoesHomeAndFeedsThePen()
    {
        Services.Billing.MarkPurchasedForTest(Common.GetLockIapId("_unlockAll_"));
        var data = OpenSave();
        data.GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
        data.Task.CurrentPopupTask = "PigP003";
        data.Repertory.UseGoods("S014", 1);
        Common.OpenGame("P010", "Pig", "PigFeed");
        MakeScene();
        Host.Run(1f);
        Assert.Null(GameObject.Find("UI Root/LockedMask"));
        Assert.True(GameObject.Find("Art/sc_machine_003_bag/polySurface55").activeSelf);

        GameObject.Find("Art/sc_machine_003/door").SendMessage("OnClick");
        Host.Run(2f);
        P010FeedTemplate template = Recipe();
        foreach (string plant in Plants)
        {
            // The count of this plant in the recipe, read from the template's field of the same
            // name; that many of the row's plants are then touched.
            int need = (int)typeof(P010FeedTemplate).GetField(plant).GetValue(template);
            Transform row = GameObject.Find("Art/sc_basket/shelf/" + plant).transform;
            for (int i = 0; i < need; i++)
                Touch(row.GetChild(i).gameObject, Vector2.zero);
            Host.Run(0.5f);
        }
        Host.Run(2f);
        GameObject hand = GameObject.Find("Art/sc_machine_003/hand");
        // Ten upward drags of 2000 each, 0.2 s apart, turn the crank; the 6 s wait after them lets
        // the game finish.
        for (int i = 0; i < 10; i++)
        {
            hand.SendMessage("OnDrag", new Vector2(0, 2000));
            Host.Run(0.2f);
        }
        Host.Run(6f);

        Assert.Equal(1, data.Repertory.GetGoodsCount("S014"));
        Assert.Equal(string.Empty, data.Task.CurrentPopupTask);
        // The game leaves its own name and the callback passed to OpenGame for the home scene to
        // act on.
        Assert.Equal("P010", PBase.SceneParam);
        Assert.Equal("PigFeed", PBase.SceneParamCallback);

        // The home scene, started with those parameters, feeds the pigs the new feed.
        int coins = data.Coins.GetTotalCoins();
        HomeFarmTests.MakeHomeScene();
        // The home scene needs this toolbar, with these two components, before it can run the
        // feeding.
        FindOrMake("UI Root/Screen_Center/ToolbarPopupTask").AddComponent<WJNGUIEventDelegate>().gameObject.AddComponent<WJNGUIFollow3D>();
        Host.Run(9f);
        Assert.Equal(0, data.Repertory.GetGoodsCount("S014"));
        Assert.True(data.Coins.GetTotalCoins() > coins);
    }

    // Unpaid, the game is behind the lock and the store is offered; declining it cancels the
    // pen's hungry task and goes home without feeding.
    [Fact]
    public void UnpaidFeedGameIsLockedAndDecliningGoesHomeUnfed()
    {
        var data = OpenSave();
        data.Task.CurrentPopupTask = "CowP003";
        Common.OpenGame("P010", "Cow", "CowFeed");
        MakeScene();
        // Nothing was bought in this test, so the mask is there from the first frame.
        Assert.NotNull(GameObject.Find("UI Root/LockedMask"));
        Host.Run(2.5f);

        Answer("ButtonNO", 1f);
        Assert.Equal(string.Empty, data.Task.CurrentPopupTask);
        // ToSceneName is a non-public static, read by reflection.
        Assert.Equal("HomeScene", GetStatic(typeof(LoadingScene), "ToSceneName"));
        Assert.Equal(string.Empty, PBase.SceneParamCallback);
    }

    // Opened from the feed building, the dialog's choice sets the recipe and the bag.
    [Fact]
    public void TheDialogsAnimalChoosesTheRecipeAndTheBag()
    {
        Services.Billing.MarkPurchasedForTest(Common.GetLockIapId("_unlockAll_"));
        OpenSave();
        MakeScene();
        Host.Run(1f);
        // With no OpenGame call the dialog is shown, and picking Sheep both hides it and resets
        // its content scale to one.
        GameObject.Find("UI Root/SelectFeedDialog/Content/ButtonSheep").SendMessage("OnClick");
        Host.Run(1f);

        Assert.False(m_scene.SelectFeedDialog.activeSelf);
        Assert.Equal(Vector3.one, m_scene.SelectFeedDialog.transform.Find("Content").localScale);
        Assert.Equal("S013", Recipe().GoodsId);
        Transform bag = GameObject.Find("Art/sc_machine_003_bag").transform;
        Assert.True(bag.Find("polySurface57").gameObject.activeSelf);
        Assert.False(bag.Find("polySurface55").gameObject.activeSelf);
    }
}

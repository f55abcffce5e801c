using UnityEngine;
using Holoville.HOTween.Path;
using Xunit;

public class P004Tests : GameTest
{
    // Where the sheep stands at the end of each of its paths, on the main camera's axis.
    static readonly Vector3 AtSheep = Vector3.zero;

    P004Scene mScene;
    P004Sheep mSheep;

    // The sheep's model: two fleece layers, a wound and a loose tuft; its parent walks the paths
    // and its grandparent holds the cleaner and the wool that falls.
    static P004Sheep MakeSheep(Transform ground)
    {
        var sheep = Make("Sheep", Make("SheepRoot", ground).transform);
        Make("body_001", sheep.transform).AddComponent<SkinnedMeshRenderer>();
        Make("body_002", sheep.transform).AddComponent<SkinnedMeshRenderer>();
        Make("shangkou0_1", sheep.transform).AddComponent<MeshRenderer>();
        Make("yangmao0_1", sheep.transform).AddComponent<MeshRenderer>();
        sheep.AddComponent<Animation>();
        return sheep.AddComponent<P004Sheep>();
    }

    static T Tool<T>(string name, Transform parent) where T : DragItem
    {
        T tool = Make(name, parent).AddComponent<T>();
        tool.TriggerPoint = tool.gameObject;
        return tool;
    }

    // The objects the P004 scene file holds, wired as the scene wires them.
    void MakeScene()
    {
        var uiRoot = MakeUIRoot();
        Camera.main.transform.position = new Vector3(0, 0, -10);
        FurnishGamePrefabs();
        for (int i = 1; i <= 4; i++)
            Prefab("Entity/Prefab/yangmao" + i).AddComponent<MeshRenderer>();
        foreach (string path in new[] { "HoPathEnter", "HoPathRun", "HoPathGoToShave", "HoPathLeave", "HoPathVictory", "HoPathGoToSrcPos" })
            new GameObject(path).AddComponent<HOPath>().Points = new[] { new Vector3(1, 0, 0), AtSheep };

        var ground = new GameObject("SheepGround");
        mSheep = MakeSheep(ground.transform);
        var cleaner = Make("Cleaner", ground.transform);
        foreach (string part in new[] { "point", "sheep_absorber_001", "pCylinder11" })
            Make(part, cleaner.transform);
        new GameObject("ColliderControl");

        var basket = new GameObject("CarrotBasket");
        basket.transform.position = new Vector3(-3, -2, 0);
        for (int i = 1; i <= 3; i++)
            Make("plant_carrot" + i, basket.transform).AddComponent<MeshRenderer>();
        var locator = new GameObject("CarrotLocator");
        locator.transform.position = new Vector3(-1, -2, 0);
        locator.AddComponent<ParticleControl>();
        locator.AddComponent<BoxCollider>();

        var grainer = Tool<P004Grainer>("Grainer", uiRoot.transform);
        grainer.Animation = Make("skeleton", grainer.transform).AddComponent<SkeletonAnimation>();
        grainer.Fx = Make("fx", grainer.transform).AddComponent<ParticleControl>();
        var bar = Make("ToolBar", uiRoot.transform).AddComponent<P004ToolBar>();
        bar.Stick = Tool<P004Stick>("Stick", bar.transform);
        bar.Scissor = Tool<P004Scissor>("Scissor", bar.transform);
        bar.Scissor.SkeletonAni = Make("skeleton", bar.Scissor.transform).AddComponent<SkeletonAnimation>();
        bar.Scissor.Icon = Make("icon", bar.Scissor.transform).AddComponent<UISprite>();

        var go = new GameObject("P004Scene");
        go.SetActive(false);
        mScene = go.AddComponent<P004Scene>();
        mScene.Sheep = mSheep;
        mScene.CarrotBasket = basket.AddComponent<P004CarrotBasket>();
        mScene.Grainer = grainer;
        mScene.ToolBar = bar;
        mScene.Cleaner = cleaner.AddComponent<P004Cleaner>();
        go.SetActive(true);

        BeginTouch();
        Host.Run(1f);
    }

    // Job 23: fed a carrot the sheep comes to be shorn (if it runs off between the layers it is
    // fed again); its tuft is trimmed and its wound treated, it walks off, the fallen wool is
    // vacuumed and the game ends with its rewards and clears the pen's popup task.
    [Fact]
    public void FedShornCuredAndCleanedSheepGivesTheRewardsAndClearsThePopupTask()
    {
        DataCenter data = OpenSave();
        data.Task.CurrentPopupTask = "SheepP004";
        PBase.SceneParam = "Sheep";
        MakeScene();
        GameObject locator = GameObject.Find("CarrotLocator");

        for (int carrot = 1; !mSheep.IsShaveFinish(); carrot++)
        {
            Assert.True(carrot <= 2);
            var food = GameObject.Find("plant_carrot" + carrot).GetComponent<DragObject>();
            Press(food);
            DragAt(food, locator.transform.position, oneAFrame: true);
            Host.Run(12f);
            Press(mScene.Grainer);
            DragAt(mScene.Grainer, AtSheep, 220, oneAFrame: true);
        }
        Host.Run(2f);

        P004ToolBar bar = mScene.ToolBar;
        Press(bar.Scissor);
        DragAt(bar.Scissor, AtSheep, oneAFrame: true);
        Assert.False(mSheep.IsHealth());
        Press(bar.Stick);
        DragAt(bar.Stick, AtSheep, 25, oneAFrame: true);
        Assert.True(mSheep.IsHealth());
        Host.Run(8f);

        Transform ground = mSheep.transform.parent.parent;
        Assert.NotNull(ground.Find("wool"));
        Press(mScene.Cleaner);
        foreach (Transform wool in ground)
            if (wool.name == "wool")
                DragAt(mScene.Cleaner, wool.position, oneAFrame: true);
        Assert.False(mScene.Cleaner.IsClean);
        DragAt(mScene.Cleaner, AtSheep, oneAFrame: true);
        Assert.True(mScene.Cleaner.IsClean);
        Host.Run(10f);

        Assert.Equal(120, data.Coins.GetTotalCoins());
        Assert.Equal(1, data.Repertory.GetGoodsCount("S006"));
        Assert.False(data.Task.HavePopupTask);
        Assert.Equal("HomeScene", GetStatic(typeof(LoadingScene), "ToSceneName"));
    }

    // The fleece comes off in two layers: the inner one shows and takes the strokes only once the
    // outer one is shorn, 101 strokes each.
    [Fact]
    public void FleeceIsShornLayerByLayer()
    {
        P004Sheep sheep = MakeSheep(new GameObject("SheepGround").transform);
        Host.RunFrame();
        GameObject outer = sheep.QueryCurrentShavingObject();
        Assert.Equal("body_001", outer.name);
        for (int i = 0; i < 100; i++)
            Assert.False(sheep.Shaving());
        Assert.True(sheep.Shaving());
        Assert.False(sheep.IsShaveFinish() || outer.GetComponent<BoxCollider>().enabled);
        Host.Run(0.5f);

        GameObject inner = sheep.QueryCurrentShavingObject();
        Assert.Equal("body_002", inner.name);
        Assert.True(inner.renderer.enabled && inner.GetComponent<BoxCollider>().enabled);
        for (int i = 0; i < 100; i++)
            sheep.Shaving();
        Assert.False(sheep.IsShaveFinish());
        Assert.True(sheep.Shaving() && sheep.IsShaveFinish());
        Host.Run(0.5f);
        Assert.Null(sheep.QueryCurrentShavingObject());
    }

    // A path asked for while the sheep still walks another is ignored, with its callback.
    [Fact]
    public void APathAskedForWhileTheSheepWalksIsIgnored()
    {
        OpenSave();
        MakeScene();
        bool away = false;
        mSheep.GoAway(() => away = true);
        Host.Run(6f);
        Assert.False(away);
    }

    // A carrot let go away from the trough goes back to the basket, and the sheep runs on.
    [Fact]
    public void CarrotLeftAwayFromTheTroughIsNotEaten()
    {
        OpenSave();
        MakeScene();
        var food = GameObject.Find("plant_carrot1").GetComponent<DragObject>();
        Vector3 start = food.transform.position;
        Press(food);
        DragAt(food, new Vector3(2, 2, 0), oneAFrame: true);
        food.SendMessage("OnPress", false);
        Host.Run(12f);

        Assert.Equal(start, food.transform.position);
        Assert.True(food.GetComponent<Collider>().enabled);
        Assert.Equal(SheepState.run, mSheep.CurrentState);
    }
}

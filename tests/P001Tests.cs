using UnityEngine;
using Xunit;

public class P001Tests : GameTest
{
    // Where a tool's tip touches the pig (on the main camera's axis) and the hand (beside it).
    static readonly Vector3 AtPig = Vector3.zero;
    static readonly Vector3 AtHand = new Vector3(3, 0, 0);

    P001Scene mScene;
    P001Pig mPig;

    // The pig's model: wounds 1 to 4 (2 and 3 with a splinter, 4 with a stone), a smudge, the
    // fever and the tag, all where the tools touch it, and the ear locator beside it.
    static P001Pig MakePig()
    {
        var root = new GameObject("PigRoot");
        Make("ear_L", root.transform);
        var pig = Make("Pig", root.transform);
        foreach (string part in new[] { "shangkou1", "shangkou2", "shangkou3", "shangkou4", "shangkou1_1", "shangkou2_1",
            "shangkou3_1", "shangkou4_1", "mu1", "mu2", "mu3", "nitu1", "nitu1_1", "fashao 1", "dazhen_1", "diaopai" })
            Make(part, pig.transform).AddComponent<MeshRenderer>();
        pig.AddComponent<Animation>();
        return pig.AddComponent<P001Pig>();
    }

    // A tool whose tip is the tool itself.
    static T Tool<T>(string name, Transform parent) where T : P001ToolItem
    {
        T tool = Make(name, parent).AddComponent<T>();
        tool.TriggerPoint = tool.gameObject;
        tool.CompletedIcon = Make("done", tool.transform).AddComponent<UISprite>();
        return tool;
    }

    // The objects the P001 scene file holds, wired as the scene wires them.
    void MakeScene()
    {
        var uiRoot = MakeUIRoot();
        Camera.main.transform.position = new Vector3(0, 0, -10);
        FurnishGamePrefabs();
        Prefab("Particles/pig_fever/pig_fever").AddComponent<ParticleEmitter>();
        Prefab("Entity/prefab/sc_bubble").AddComponent<MeshRenderer>();
        mPig = MakePig();

        var bar = Make("ToolBar", uiRoot.transform).AddComponent<P001ToolBar>();
        var tweezers = Tool<P001Tweezers>("Tweezers", bar.transform);
        tweezers.Icon = Make("icon", tweezers.transform).AddComponent<UISprite>();
        bar.Tweezers = tweezers;
        bar.Shampoo = Tool<P001ToolItem>("Shampoo", bar.transform);
        var spray = Tool<P001Spray>("Spray", bar.transform);
        Make("point0", spray.transform);
        spray.FX = spray.gameObject.AddComponent<ParticleEmitter>();
        bar.Spray = spray;
        var syringe = Tool<P001Syringe>("Syringe", bar.transform);
        syringe.SkeletonAni = Make("skeleton", syringe.transform).AddComponent<SkeletonAnimation>();
        syringe.Icon = Make("icon", syringe.transform).AddComponent<UISprite>();
        bar.Syringe = syringe;

        var hand = Make("Hand", new GameObject("HandRoot").transform);
        hand.transform.parent.position = AtHand;
        hand.transform.localPosition = new Vector3(0, 0, 2);
        hand.AddComponent<BoxCollider>();
        Make("Item", hand.transform).AddComponent<UISprite>();

        var go = new GameObject("P001Scene");
        go.SetActive(false);
        mScene = go.AddComponent<P001Scene>();
        mScene.ToolBar = bar;
        mScene.Hand = hand.AddComponent<P001Hand>();
        mScene.Pig = mPig;
        mScene.Hangtag = Tool<P001Hangtag>("Hangtag", uiRoot.transform);
        mScene.ChopAni = Make("ChopAni", null);
        mScene.ChopFx2 = Make("ChopFx2", null);
        mScene.ChopAni.SetActive(false);
        mScene.ChopFx2.SetActive(false);
        go.SetActive(true);

        BeginTouch();
        Host.Run(1f);
    }

    // Job 21: splinters and the stone pulled out into the hand, the smudge washed, the wounds
    // sprayed and the fever injected cure the pig; the tag then ends the game with its rewards,
    // clears the pen's popup task and, in the guide, moves it on to the car task.
    [Fact]
    public void CuredAndTaggedPigGivesTheRewardsAndClearsThePopupTask()
    {
        DataCenter data = OpenSave();
        data.Task.CurrentPopupTask = "PigP001";
        data.GameGuide.Phase = DataCenter.GameGuidePhase.sEnterP001;
        PBase.SceneParam = "Pig";
        MakeScene();
        P001ToolBar bar = mScene.ToolBar;

        Press(bar.Tweezers);
        for (int i = 0; i < 3; i++)
        {
            DragAt(bar.Tweezers, AtPig);
            Host.Run(0.5f);
            DragAt(bar.Tweezers, AtHand);
            Host.Run(1f);
        }
        Assert.True(bar.Tweezers.IsCompleted);
        Assert.Equal("pig_stone", WJUtils.FindGameObjectByName(mScene.Hand.gameObject, "Item").GetComponent<UISprite>().spriteName);

        Press(bar.Shampoo);
        DragAt(bar.Shampoo, AtPig, 30);
        Press(bar.Spray);
        DragAt(bar.Spray, AtPig, 120);
        Assert.True(bar.Shampoo.IsCompleted && bar.Spray.IsCompleted);
        Press(bar.Syringe);
        DragAt(bar.Syringe, AtPig);
        Assert.False(mPig.IsAllCured());

        // The fever fades; then the toolbar leaves and the tag comes in.
        Host.Run(6f);
        Assert.True(mPig.IsAllCured());
        Assert.Equal(PigState.PigStateHappy, mPig.CurrentState);
        Press(mScene.Hangtag);
        DragAt(mScene.Hangtag, AtPig);
        Host.Run(8f);

        Assert.True(mScene.ChopAni.activeSelf);
        Assert.Equal(120, data.Coins.GetTotalCoins());
        Assert.Equal(1, data.Repertory.GetGoodsCount("S004"));
        Assert.False(data.Task.HavePopupTask);
        Assert.False(data.IsGameCDTimeout("PigP001"));
        Assert.Equal(DataCenter.GameGuidePhase.sBeginCarTask, data.GameGuide.Phase);
        Assert.Equal("HomeScene", GetStatic(typeof(LoadingScene), "ToSceneName"));
    }

    // The tweezers must bring a splinter to the hand: let go before, it goes back in (the pig's
    // pain passes). The spray reaches only wounds whose splinter is out.
    [Fact]
    public void DroppedSplinterGoesBackAndSprayWaitsForTheTweezers()
    {
        OpenSave();
        MakeScene();
        P001ToolBar bar = mScene.ToolBar;
        Press(bar.Tweezers);
        DragAt(bar.Tweezers, AtPig);
        Assert.True(mPig.Wounds[1].IsClearDreg());
        Assert.Equal(PigState.PigStatePain, mPig.CurrentState);
        bar.Tweezers.SendMessage("OnPress", false);
        Assert.False(mPig.Wounds[1].IsClearDreg());
        Host.Run(2f);
        Assert.Equal(PigState.PigStateUncomfortable, mPig.CurrentState);

        Press(bar.Spray);
        DragAt(bar.Spray, AtPig, 120);
        Assert.True(mPig.Wounds[0].IsWiped());
        Assert.False(mPig.Wounds[1].IsWiped() || bar.Spray.IsCompleted);
    }
}

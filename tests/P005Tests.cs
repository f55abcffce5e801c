using UnityEngine;
using Holoville.HOTween.Path;
using Xunit;

public class P005Tests : GameTest
{
    P005Scene mScene;
    P005Cow mCow;
    GameObject mSoil;
    P005Duster mDuster;
    P005MilkPot mPot;
    P005Maching mMachine;

    // The objects the P005 scene file holds, wired as the scene wires them; the cow, its dirt
    // patch (also its udder) and the duster's tip line up on the cameras' axis.
    void MakeScene()
    {
        OpenSave();
        var uiRoot = MakeUIRoot();
        Camera.main.transform.position = new Vector3(0, 0, -10);
        Make("CameraPosNear", position: new Vector3(0, 0, -8));
        Make("CameraPosFar", position: new Vector3(0, 0, -10));
        FurnishGamePrefabs();
        Make("TouchCowEffect", position: Vector3.zero).AddComponent<ParticleEmitter>();
        Make("HoPathLeave", position: Vector3.zero).AddComponent<HOPath>().Points = new[] { new Vector3(8, 0, 0) };
        Make("HoPathBottleMoveIn", position: Vector3.zero).AddComponent<HOPath>().Points = new[] { new Vector3(0, 1, 0) };
        Make("MilkPotSrcPosition", position: new Vector3(-3, 0, 0));

        var cow = Make("Cow", Make("CowRoot", position: Vector3.zero).transform, Vector3.zero);
        cow.AddComponent<Animation>();
        mSoil = Make("nitu0 1", cow.transform, Vector3.zero);
        mSoil.AddComponent<MeshRenderer>();
        mCow = cow.AddComponent<P005Cow>();

        var duster = Make("Duster", uiRoot.transform, Vector3.zero);
        mDuster = duster.AddComponent<P005Duster>();
        mDuster.TriggerPoint = Make("tip", duster.transform, Vector3.zero);
        mDuster.IconTake = Make("take", duster.transform, Vector3.zero).AddComponent<UISprite>();
        mDuster.IconPut = Make("put", duster.transform, Vector3.zero).AddComponent<UISprite>();

        var pot = Make("MilkPot", position: new Vector3(-3, 0, 0));
        foreach (string part in new[] { "polySurface61", "polySurface62", "effect" })
            Make(part, pot.transform, Vector3.zero).AddComponent<MeshRenderer>();
        pot.AddComponent<BoxCollider>();
        mPot = pot.AddComponent<P005MilkPot>();
        mPot.TouchEffectPositionBy = mPot.TouchEffectRotationBy = mPot.TouchEffectScaleBy = Vector3.zero;

        var machine = Make("Machine", position: new Vector3(6, 0, 0));
        foreach (string part in new[] { "point", "effect", "polySurface74", "bottle" })
            Make(part, machine.transform, Vector3.zero).AddComponent<MeshRenderer>();
        Make("sc_machine_004", machine.transform, Vector3.zero).AddComponent<Animation>();
        mMachine = machine.AddComponent<P005Maching>();

        var go = Make("P005Scene", position: Vector3.zero);
        go.SetActive(false);
        mScene = go.AddComponent<P005Scene>();
        mScene.Cow = mCow;
        mScene.Duster = mDuster;
        mScene.MilkPot = mPot;
        mScene.Maching = mMachine;
        mScene.MilkPrompt = Make("MilkPrompt", Make("MilkPromptRoot", position: Vector3.zero).transform, new Vector3(-0.8f, 0.5f, 0));
        mScene.MilkPrompt.AddComponent<MeshRenderer>();
        mScene.AngryEffect = Make("AngryEffect", position: Vector3.zero).AddComponent<ParticleEmitter>();
        var slider = Make("MilkSlider", uiRoot.transform, Vector3.zero);
        slider.AddComponent<UISlider>();
        mScene.MilkSlider = slider.AddComponent<P005Slider>();
        mScene.DragObjectCollider = Make("DragObjectCollider", position: Vector3.zero);
        mScene.BackGround = Make("BackGround", position: Vector3.zero);
        mScene.BackGround.AddComponent<MeshRenderer>();
        mScene.MilkBoxDisplay = Make("MilkBox", uiRoot.transform, Vector3.zero).AddComponent<P005MilkBoxDisplay>();
        mScene.DusterToolBar = Make("DusterToolBar", uiRoot.transform, Vector3.zero).AddComponent<P005DusterToolBar>();
        mScene.Effects = Make("Effects", position: Vector3.zero);
        mScene.Effects.SetActive(false);
        go.SetActive(true);

        BeginTouch();
        Host.RunFrame();
    }

    static Vector2[] Drags(int count, Vector2 delta)
    {
        var drags = new Vector2[count];
        for (int i = 0; i < count; i++)
            drags[i] = delta;
        return drags;
    }

    // Job 24: dust the cow, milk it (it gets angry at rough strokes and is calmed), pour the milk
    // into the machine: the game completes and gives its rewards.
    [Fact]
    public void DustedCalmedAndMilkedCowFillsTheBoxAndGivesTheRewards()
    {
        Services.Billing.MarkPurchasedForTest(Common.GetLockIapId("_unlockAll_"));
        MakeScene();
        Assert.Null(GameObject.Find("UI Root/LockedMask"));

        // Dusting: the first touch brings the camera near, then each stroke wipes the patch.
        Touch(mDuster.gameObject);
        Host.Run(0.5f);
        Touch(mDuster.gameObject, Drags(20, new Vector2(2, 0)));
        Assert.True(mCow.IsClean());
        Host.Run(2f);

        // The pot slides in and is set down under the cow.
        Touch(mPot.gameObject, new Vector2(1, 0));
        Host.Run(1.5f);

        // A gentle pull milks once; rough pulls anger the cow.
        Touch(mSoil, Drags(11, new Vector2(0, -10)));
        Host.Run(1f);
        Touch(mSoil, Drags(21, new Vector2(0, -25)));
        Assert.Equal(0.4f, mPot.Schedule, 3);
        Host.Run(0.5f);
        Assert.False(mSoil.activeSelf);

        // Stroking calms it, and milking goes on until the pot is full.
        Touch(mCow.gameObject, Drags(9, new Vector2(500, 0)));
        Assert.False(mCow.IsAngry());
        Host.Run(3f);
        for (int i = 0; i < 3; i++)
        {
            Touch(mSoil, Drags(11, new Vector2(0, -10)));
            Host.Run(1f);
        }
        Assert.Equal(1f, mPot.Schedule, 3);

        // The cow walks away, the machine comes in and the pot is brought back for pouring.
        Host.Run(12f);
        var target = GameObject.Find("MilkPotTarget!");
        target.SendMessage("OnPress", true);
        target.transform.position = mMachine.TriggerPoint.transform.position;
        target.SendMessage("OnDrag", Vector2.zero);
        Host.Run(6f);
        Assert.True(WJUtils.FindGameObjectByNameInAllChildren(mMachine.gameObject, "polySurface74").transform.localScale.y > 1.5f);

        Host.Run(6f);
        var data = DataManager.DataCenter;
        Assert.Equal(120, data.Coins.GetTotalCoins());
        Assert.Equal(1, data.Repertory.GetGoodsCount("S005"));
        Assert.Equal(3, data.GetTotalScore());
    }

    // The cow's clips hand on to each other: the kick and the anger loop (each kick undoes the
    // calming so far), milking and joy end in idle, victory in the walk; calm from 4000 on.
    [Fact]
    public void CowStatesHandOnWhenTheirClipsEnd()
    {
        var go = new GameObject("Cow");
        var animation = go.AddComponent<Animation>();
        var cow = go.AddComponent<P005Cow>();
        Host.RunFrame();
        cow.CurrentState = CowState.idle;
        Assert.True(animation.IsPlaying("an_cow_001_normal_1"));

        cow.PacifyTimes = 3999f;
        Assert.True(cow.IsAngry());
        cow.CurrentState = CowState.getangry;
        Assert.Equal(0f, cow.PacifyTimes);
        Host.Run(1f);
        Assert.Equal(CowState.angry, cow.CurrentState);
        cow.PacifyTimes = 4000f;
        Assert.False(cow.IsAngry());
        Host.Run(1f);
        Assert.Equal(CowState.getangry, cow.CurrentState);
        Assert.True(cow.IsAngry());

        cow.CurrentState = CowState.MilkCow;
        Host.Run(1f);
        Assert.Equal(CowState.idle, cow.CurrentState);
        cow.CurrentState = CowState.happy;
        Host.Run(1f);
        Assert.Equal(CowState.idle, cow.CurrentState);
        cow.CurrentState = CowState.victory;
        Host.Run(1f);
        Assert.Equal(CowState.Walk, cow.CurrentState);
    }

    // A pull milks once it passes 100 down, and not again while the cow is still milking; gentle
    // moves between rough ones keep the cow from getting angry.
    [Fact]
    public void OnlyLongPullsMilkAndGentleMovesKeepTheCowCalm()
    {
        Services.Billing.MarkPurchasedForTest(Common.GetLockIapId("_unlockAll_"));
        MakeScene();
        mScene.SendMessage("OnCameraMoveNearByMilk");

        Touch(mSoil, Drags(10, new Vector2(0, -10)));
        Assert.Equal(0f, mPot.Schedule);
        Touch(mSoil, Drags(11, new Vector2(0, -10)));
        Touch(mSoil, Drags(11, new Vector2(0, -10)));
        Assert.Equal(0.2f, mPot.Schedule, 3);

        Host.Run(1f);
        var strokes = new Vector2[40];
        for (int i = 0; i < strokes.Length; i++)
            strokes[i] = new Vector2(0, i % 2 == 0 ? -30 : 1);
        Touch(mSoil, strokes);
        Assert.Equal(0.4f, mPot.Schedule, 3);
        Assert.True(mSoil.activeSelf);
        Assert.NotEqual(CowState.getangry, mCow.CurrentState);
    }

    // A calmed cow gets angry again at rough pulls.
    [Fact]
    public void ACalmedCowGetsAngryAgainAtRoughPulls()
    {
        Services.Billing.MarkPurchasedForTest(Common.GetLockIapId("_unlockAll_"));
        MakeScene();
        mScene.SendMessage("OnCameraMoveNearByMilk");
        for (int anger = 0; anger < 2; anger++)
        {
            Touch(mSoil, Drags(21, new Vector2(0, -25)));
            Host.Run(0.5f);
            Assert.False(mSoil.activeSelf);
            Touch(mCow.gameObject, Drags(9, new Vector2(500, 0)));
            Host.Run(3f);
            Assert.True(mSoil.activeSelf);
        }
    }

    // The cow's walk and the bottle's move, asked for again while they run, go on once, with one
    // callback each.
    [Fact]
    public void AWalkOrAMoveAskedForAgainWhileItRunsCallsBackOnce()
    {
        Services.Billing.MarkPurchasedForTest(Common.GetLockIapId("_unlockAll_"));
        MakeScene();
        int walked = 0, moved = 0;
        mCow.WalkAway("HoPathLeave", 5f, () => walked++);
        mCow.WalkAway("HoPathLeave", 5f, () => walked++);
        mMachine.CompleteProductionAndMoveIn(() => moved++);
        mMachine.CompleteProductionAndMoveIn(() => moved++);
        Host.Run(6f);
        Assert.Equal(1, walked);
        Assert.Equal(1, moved);
    }

    // Milk flows only while the pot is held on the machine's spout; a drag of more than 64 breaks
    // the pour, and the game does not complete while milk is left.
    [Fact]
    public void MilkFlowsOnlyWhileThePotIsHeldOnTheSpout()
    {
        Services.Billing.MarkPurchasedForTest(Common.GetLockIapId("_unlockAll_"));
        MakeScene();
        mPot.Schedule = 1f;
        mScene.SendMessage("NotifyMilkClean");
        Host.Run(1.5f);

        var target = GameObject.Find("MilkPotTarget!");
        target.SendMessage("OnPress", true);
        target.SendMessage("OnDrag", Vector2.zero);
        Host.Run(1f);
        Assert.Equal(1f, mPot.Schedule);

        target.transform.position = mMachine.TriggerPoint.transform.position;
        target.SendMessage("OnDrag", Vector2.zero);
        Host.Run(1.3f);
        float left = mPot.Schedule;
        Assert.InRange(left, 0.7f, 0.9f);
        target.SendMessage("OnDrag", new Vector2(40, 0));
        target.SendMessage("OnDrag", new Vector2(40, 0));
        Host.Run(1f);
        Assert.Equal(left, mPot.Schedule);

        target.SendMessage("OnPress", false);
        Host.Run(6f);
        Assert.Equal(0, DataManager.DataCenter.Coins.GetTotalCoins());
    }
}

using System;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Xunit;

public class P006Tests : GameTest
{
    P006Scene mScene;
    P006Basket[] mBaskets;

    static T Part<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    // The objects the P006 scene file holds, wired as the scene wires them, and the game started
    // through its title page and ready animation. The guides are taken as done.
    void StartGame(int baskets)
    {
        Services.Billing.MarkPurchasedForTest(Common.GetLockIapId("_unlockAll_"));
        OpenSave();
        Singleton<UserData>.Instance.SetValue(P006Scene.s_doCrazyItemGuide, true);
        Singleton<UserData>.Instance.SetValue(P006Scene.s_doBoxmGuide, true);
        MakeUIRoot();
        Camera.main.transform.position = new Vector3(0, 0, -10);
        FurnishGamePrefabs();
        var boxLight = Prefab("Entity/Prefab/box_light", "polySurface101");
        boxLight.transform.Find("polySurface101").gameObject.AddComponent<MeshRenderer>();
        boxLight.AddComponent<P006BoxItem>().Star = boxLight;
        Make("sc_machine_002_caterpillar").AddComponent<Animator>();
        for (int i = 0; i < baskets; i++)
            Make("basket_p006_0" + i).transform.position = new Vector3(2 * i - 4, -3, 0);
        var background = Make("BackGround");
        background.transform.position = new Vector3(0, 0, 20);
        background.AddComponent<BoxCollider>();
        background.AddComponent<MeshRenderer>();

        var go = Make("P006Scene");
        go.SetActive(false);
        var t = go.transform;
        mScene = go.AddComponent<P006Scene>();
        mScene.PlantRoot = Make("PlantRoot");
        mScene.TitlePage = Part<P006TitlePage>("TitlePage", t);
        mScene.TitlePage.Play = Part<UIButton>("Play", t);
        mScene.TitlePage.Cancel = Part<UIButton>("Cancel", t);
        mScene.ReadyAnimation = Part<SkeletonAnimation>("Ready", t);
        mScene.BlackBackground = Part<UISprite>("Black", t);
        mScene.Clock = Part<P006Clock>("Clock", t);
        mScene.Clock.TimeText = Part<UILabel>("Time", t);
        mScene.HeartPanel = Part<P006HeartPanel>("Hearts", t);
        mScene.HeartPanel.Hearts = new[] { Part<UISprite>("h0", t), Part<UISprite>("h1", t), Part<UISprite>("h2", t) };
        mScene.SuccessedPanel = Part<P006SuccessedPanel>("Successed", t);
        mScene.SuccessedPanel.gameObject.AddComponent<Animator>();
        mScene.SuccessedPanel.Score = Part<JumpyNumber>("Score", mScene.SuccessedPanel.transform);
        mScene.SuccessedPanel.Rewards = Part<JumpyNumber>("Rewards", mScene.SuccessedPanel.transform);
        mScene.CrazyPanel = Part<P006CrazyModePanel>("Crazy", t);
        mScene.CrazyPanel.Proccessing = Part<UISprite>("Bar", t);
        mScene.CrazyPanel.MultipleLabel = Part<UILabel>("X", t);
        mScene.CrazyPanel.Effect = Part<ParticleControl>("Effect", t);
        mScene.CrazyPanel.Effect.IsAutoDestroy = false;
        mScene.ScratchObject = Part<Scratch>("Scratch", t);
        mScene.Miss = Part<UISprite>("Miss", t);
        go.SetActive(true);
        BeginTouch();
        Host.Run(1f);

        Click(mScene.TitlePage.Play.gameObject, go, "OnClickPlay");
        Host.Run(1.5f);
        mBaskets = Enumerable.Range(0, baskets).Select(i => GameObject.Find("basket_p006_0" + i).GetComponent<P006Basket>()).ToArray();
    }

    // Goods come at random: the scene adds goods until the newest is one the test wants.
    P006Goods Spawn(Func<P006Goods, bool> wanted)
    {
        Transform root = mScene.PlantRoot.transform;
        for (int i = 0; i < 3000; i++)
        {
            mScene.SendMessage("AddGoods");
            var goods = root.GetChild(root.childCount - 1).GetComponent<P006Goods>();
            if (wanted(goods))
                return goods;
        }
        throw new Exception("no such goods");
    }

    // NGUI's messages for a finger that takes the goods, moves it to the point and lets go.
    static void DropAt(GameObject target, Vector3 to)
    {
        Press(target.transform);
        DragAt(target.transform, to);
        target.SendMessage("OnPress", false);
    }

    // A finger put down on the object, and held.
    static void PressDown(GameObject target)
    {
        target.SendMessage("OnPress", true);
    }

    // The goods reaches the end of the track at once.
    static void Leave(P006Goods goods)
    {
        HOTween.Complete(goods.transform);
        Host.RunFrame();
    }

    P006Basket BasketFor(int goodsId)
    {
        return mBaskets.First(b => b.GoodsID == goodsId);
    }

    // Job 25: a goods dropped into its basket counts, the goods let go by cost the hearts, and the
    // clock's end totals the score into the coins won.
    [Fact]
    public void GoodsInTheirBasketsScoreAndTheClockEndGivesTheRewards()
    {
        StartGame(5);
        var plant = Spawn(g => g is P006Plant && g.GoodsBox == null);
        var basket = BasketFor(plant.GoodsId);
        DropAt(plant.GoodsTarget, basket.TriggerPoint.transform.position);
        var next = Spawn(g => g is P006Plant && g.GoodsBox == null && g.GoodsId != plant.GoodsId);
        Press(next.GoodsTarget.transform);   // taken before the first one has snapped in
        Host.Run(0.5f);
        Assert.Equal(1, basket.Count);
        Assert.Equal(3, mScene.HeartPanel.HeartCount);
        Assert.True(plant == null);
        next.GoodsTarget.SendMessage("OnPress", false);

        Host.Run(65f);
        Assert.Equal(0, mScene.HeartPanel.HeartCount);
        Assert.Equal(8, mScene.SuccessedPanel.Rewards.ResultValue);
        Assert.Equal(8, DataManager.DataCenter.Coins.GetTotalCoins());
        Assert.Equal(4, DataManager.DataCenter.GetTotalScore());
    }

    // The clock tells its end once, though it runs on below zero.
    [Fact]
    public void TheClockTellsItsEndOnce()
    {
        var clock = Make("Clock").AddComponent<P006Clock>();
        clock.TimeText = Make("Time").AddComponent<UILabel>();
        int told = 0;
        clock.OnTimeOver += () => told++;
        clock.CountDownTime = 0.1f;
        Host.Run(1f);
        Assert.Equal(1, told);
    }

    // A goods lost off the track costs a heart when a basket takes it or its box is still shut; one
    // that no basket takes costs nothing, and a goods is not taken by another kind's basket.
    [Fact]
    public void LostGoodsAndShutBoxesCostHearts()
    {
        StartGame(4);
        int free = new[] { 1001, 1002, 1003, 1004, 1005 }.First(id => mBaskets.All(b => b.GoodsID != id));
        var hearts = mScene.HeartPanel;

        Leave(Spawn(g => g is P006Plant && g.GoodsId == free && g.GoodsBox == null));
        Assert.Equal(3, hearts.HeartCount);
        Leave(Spawn(g => g is P006Plant && g.GoodsId == free && g.GoodsBox != null));
        Assert.Equal(2, hearts.HeartCount);

        var plant = Spawn(g => g is P006Plant && g.GoodsId != free && g.GoodsBox != null);
        PressDown(plant.GoodsBox);
        Assert.True(plant.IsBoxOpened);
        DropAt(plant.GoodsTarget, mBaskets.First(b => b.GoodsID != plant.GoodsId).TriggerPoint.transform.position);
        Host.Run(0.5f);
        Assert.All(mBaskets, b => Assert.Equal(0, b.Count));
        Leave(plant);
        Assert.Equal(1, hearts.HeartCount);
    }

    // Crazy mode: the touched crazy item stops the track and hangs its box; scratches over the box
    // break it, the multiplier doubles and goods score double until crazy time runs out.
    [Fact]
    public void ScratchedCrazyBoxDoublesTheScoreForCrazyTime()
    {
        StartGame(5);
        var track = GameObject.Find("sc_machine_002_caterpillar").GetComponent<Animator>();
        var item = Spawn(g => g is P006CrazyItem);
        if (item.GoodsBox != null)
            PressDown(item.GoodsBox);
        var box = item.GoodsTarget;
        PressDown(box);
        Host.Run(0.6f);
        Assert.Equal(0f, track.speed);

        UICamera.currentTouch.pos = Camera.main.WorldToScreenPoint(box.transform.position);
        for (int i = 0; i < box.GetComponent<P006BoxItem>().HitsToBreak; i++)
            mScene.ScratchObject.SendMessage("OnDrag", new Vector2(100, 0));
        Host.Run(3f);
        Assert.True(box == null);
        Assert.Equal(2, mScene.CrazyPanel.Multiple);
        Assert.True(track.speed > 0f);

        var plant = Spawn(g => g is P006Plant && g.GoodsBox == null);
        var basket = BasketFor(plant.GoodsId);
        DropAt(plant.GoodsTarget, basket.TriggerPoint.transform.position);
        Host.Run(0.5f);
        Assert.Equal(2, basket.Count);

        Host.Run(mScene.CrazyPanel.Duration);
        Assert.Equal(1, mScene.CrazyPanel.Multiple);
    }
}

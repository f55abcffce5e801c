using System;
using UnityEngine;
using Holoville.HOTween.Path;
using Xunit;

public class GiftTests : GameTest
{
    /// <summary>
    /// The dog's gift as the home scene holds it: one gift box with its collider and its
    /// iTweenPath, the dog on its HOPath walk, the gift button, and the particle prefabs.
    /// </summary>
    static Gift MakeGift()
    {
        foreach (string particles in new[] { "gift_come/gift_come", "gift_to/gift_to", "gift_open/gift_open", "dig/dig" })
            Prefab("Particles/" + particles).AddComponent<ParticleEmitter>();

        var gifts = new GameObject("gifts");
        var box = new GameObject("sc_gift_box_01");
        box.transform.parent = gifts.transform;
        box.AddComponent<Animation>();
        box.AddComponent<MeshRenderer>();
        box.SetActive(false);
        var collider = new GameObject("gift_collider_01");
        collider.AddComponent<BoxCollider>();
        collider.SetActive(false);
        var path = new GameObject("GiftPath").AddComponent<iTweenPath>();
        path.pathName = box.name;
        path.nodes.AddRange(new[] { new Vector3(5, 0, 0), new Vector3(10, 0, 0) });

        var dog = new GameObject("dog");
        dog.AddComponent<HOPath>().Points = new[] { Vector3.zero, new Vector3(0, 0, 5), new Vector3(5, 0, 5) };
        new GameObject("an_dog_001").transform.parent = dog.transform;

        var go = new GameObject("Gift");
        go.SetActive(false);
        var gift = go.AddComponent<Gift>();
        gift.GiftList = new[] { box };
        gift.GiftColliderList = new[] { collider };
        gift.DogGotoGiftTime = new[] { 2 };
        gift.DogParent = dog;
        gift.ButtonGift = new GameObject("ButtonGift");
        go.SetActive(true);
        return gift;
    }

    static int GoodsTotal(DataCenter data)
    {
        int total = 0;
        foreach (string id in data.Repertory.GetGoodsIdList())
            total += data.Repertory.GetGoodsCount(id);
        return total;
    }

    // Job 13: once GiftHours (3) have passed since the last gift, the dog digs one up; opening
    // it gives coins or goods, and the next gift waits for the clock again and is seen again.
    [Fact]
    public void TheDogDigsUpAGiftOnTheClockAndOpeningItRewards()
    {
        DataCenter data = OpenSave();
        data.Gift.LastGiftTime = DateTime.Now.AddHours(-2.9);
        Gift gift = MakeGift();
        Host.Run(3f);
        Assert.Equal(-1, data.Gift.CurrentGiftIndex);

        data.Gift.LastGiftTime = DateTime.Now.AddHours(-3.1);
        int goods = GoodsTotal(data);
        Host.Run(7f);   // the dog runs to the gift and digs it up
        Assert.Equal(0, data.Gift.CurrentGiftIndex);
        Assert.True(gift.GiftList[0].activeSelf);
        Assert.Equal(new Vector3(10, 0, 0), gift.DogParent.transform.position);

        gift.GiftColliderList[0].SendMessage("OnClick");
        Host.Run(5f);
        Assert.True(data.Coins.GetTotalCoins() >= 280 || GoodsTotal(data) == goods + 2);
        Assert.Equal(1, data.Achievement.GetAchievementValue("A011"));
        Assert.Equal(-1, data.Gift.CurrentGiftIndex);
        Assert.False(gift.GiftColliderList[0].activeSelf);
        Assert.True((DateTime.Now - data.Gift.LastGiftTime).TotalSeconds < 10);

        Host.Run(5f);
        Assert.Equal(-1, data.Gift.CurrentGiftIndex);

        data.Gift.LastGiftTime = DateTime.Now.AddHours(-3.1);
        Host.Run(7f);
        Assert.True(gift.GiftList[0].activeSelf);
        Assert.Equal(1f, gift.GiftList[0].renderer.material.color.a);
    }

    // A gift still out when the game closed is shown again at the next start, and the dog goes to it.
    [Fact]
    public void AGiftLeftOutIsDugUpAgainAfterARestart()
    {
        DataCenter data = OpenSave();
        data.Gift.LastGiftTime = DateTime.Now;
        data.Gift.CurrentGiftIndex = 0;
        Gift gift = MakeGift();
        Host.Run(5f);
        Assert.True(gift.GiftColliderList[0].activeSelf);
        Assert.True(gift.GiftList[0].activeSelf);
    }
}

using UnityEngine;
using Xunit;
using static HomeFarmTests;

public class FenceStoreTests : GameTest
{
    const string Fence3 = "HomeScene/prefab/sc_dressup_03";   // 800 coins; sc_dressup_01 is free

    DataCenter m_data;
    GameObject m_pen;
    GameObject m_fenceButton;

    // The home scene of HomeFarmTests with the fence store, two of its fences, and the pens'
    // toolbar's fence button.
    public FenceStoreTests()
    {
        m_data = OpenSave();
        m_data.GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
        HomeScene home = MakeHomeScene();
        GameObject store = FindOrMake("UI Root/Screen_Left/FenceStore");
        store.SetActive(false);
        FindOrMake(store, "Scroll View").AddComponent<UIScrollView>();
        foreach (string fence in new[] { "sc_dressup_01", "sc_dressup_03" })
        {
            GameObject prefab = Prefab("HomeScene/prefab/" + fence, "model_" + fence);
            prefab.AddComponent<MeshRenderer>();
            prefab.AddComponent<Animation>();
            GameObject item = FindOrMake(store, "Scroll View/" + fence);
            FindOrMake(item, "LabelCoins").AddComponent<UILabel>();
            FindOrMake(item, "SpriteCoins").AddComponent<UISprite>();
            var events = item.AddComponent<WJNGUIEventDelegate>();
            events.EventTarget = store;
            events.OnClickMethod = "OnItemClick";
        }
        home.FenceStoreInstance = store.AddComponent<FenceStore>();
        m_fenceButton = FindOrMake("UI Root/Screen_Center/ToolbarAnimal/ButtonFence");
        Host.Run(1f);
        m_pen = GameObject.Find("Art/scene_land/animal/an_pigpen");
    }

    // The pig pen's fence button, then a fence of the store.
    void ChooseFence(string fence)
    {
        Click(m_fenceButton, m_pen, "OnToolbarClick");
        Host.Run(0.5f);
        TouchAt(GameObject.Find("UI Root/Screen_Left/FenceStore/Scroll View/" + fence), "OnClick", null, 0, 0);
    }

    // Job 7: a fence bought from the store costs its price and replaces the pig pen's fence,
    // and the save keeps it for the pen.
    [Fact]
    public void BuyingAFenceChargesItsPriceAndPutsItOnThePen()
    {
        m_data.Coins.AddCoins(1000, Vector3.zero, false, false, false);

        ChooseFence("sc_dressup_03");
        Answer("ButtonYES");
        Host.Run(0.5f);

        Assert.Equal(200, m_data.Coins.GetTotalCoins());
        Assert.True(m_data.IsOwnedThisFence("sc_dressup_03"));
        Assert.Equal(Fence3, m_data.GetAnimalFencePrefabFullpath("Pig"));
        Transform fence = m_pen.transform.Find("sc_pigpen_dressup");
        Assert.NotNull(fence.Find("model_sc_dressup_03"));
        Assert.Equal(fence.position, m_pen.transform.position);
    }

    // Short coins buy nothing; a free fence or one owned already is put up without charge.
    [Fact]
    public void OnlyFencesNotOwnedCostCoinsAndShortCoinsBuyNothing()
    {
        m_data.Coins.AddCoins(500, Vector3.zero, false, false, false);

        ChooseFence("sc_dressup_03");
        Answer("ButtonYES");
        Host.Run(1f);
        Assert.Equal("Sorry, the coins are not enough. Hurry to earn more!", Answer("ButtonOK"));
        Assert.False(m_data.IsOwnedThisFence("sc_dressup_03"));
        Assert.Equal(string.Empty, m_data.GetAnimalFencePrefabFullpath("Pig"));

        ChooseFence("sc_dressup_01");
        Assert.Equal("HomeScene/prefab/sc_dressup_01", m_data.GetAnimalFencePrefabFullpath("Pig"));

        m_data.SetOwnedThisFence("sc_dressup_03");
        ChooseFence("sc_dressup_03");
        Host.Run(0.5f);
        Assert.Equal(Fence3, m_data.GetAnimalFencePrefabFullpath("Pig"));
        Assert.Equal(500, m_data.Coins.GetTotalCoins());
    }
}

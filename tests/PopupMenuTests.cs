using UnityEngine;
using Xunit;

public class PopupMenuTests : GameTest
{
    Transform m_menu;

    // The menu and snapshot prefabs as they are made, then the home scene that adds them.
    void OpenHome()
    {
        OpenSave();
        GameObject uiRoot = MakeUIRoot();
        foreach (string anchor in new[] { "Screen_BottomLeft", "Screen_BottomRight" })
        {
            var go = new GameObject(anchor);
            go.transform.parent = uiRoot.transform;
            go.AddComponent<UIAnchor>();
        }
        GameObject menu = Prefab("UI/Common/Prefabs/PopupMenu", "but_meue", "but_home", "but_pic", "but_store", "icon_gamecenter");
        foreach (Transform button in menu.transform)
            button.gameObject.AddComponent<UIButton>();
        menu.AddComponent<LBPopupMenu>();
        menu.AddComponent<PopupMenu>().ButtonClickTargetMethod = "OnPopupMenuClick";   // set in the prefab
        GameObject snapshot = Prefab("UI/Common/Prefabs/Snapshot", "Content/ButtonClose");
        snapshot.transform.Find("Content/ButtonClose").gameObject.AddComponent<UIButton>();
        snapshot.AddComponent<Snapshot>();
        snapshot.AddComponent<LBSnapshot>().Content = snapshot.transform.Find("Content").gameObject;

        // The farm that the scene's Start sets up is not made here, so only its Awake runs.
        new GameObject("HomeScene").AddComponent<HomeScene>().enabled = false;
        m_menu = uiRoot.transform.Find("PopupMenu");
        Host.RunFrame();
    }

    void Press(string button)
    {
        m_menu.Find(button).SendMessage("OnClick");
    }

    // Job 18: the menu's picture button takes a snapshot with the watermark; closing it goes back.
    [Fact]
    public void ThePictureButtonShowsASnapshotUntilItIsClosed()
    {
        OpenHome();
        Assert.False(m_menu.Find("but_pic").gameObject.activeSelf);
        Press("but_meue");
        Assert.True(m_menu.Find("but_pic").gameObject.activeSelf);

        Press("but_pic");
        Assert.False(m_menu.Find("but_pic").gameObject.activeSelf);
        Host.Run(1f);

        LBSnapshot shown = LBSnapshot.Current;
        Assert.True(shown.Content.activeSelf);
        Assert.Equal(Screen.width, shown.Picture.width);
        Assert.False(GameObject.Find("UI Root").transform.Find("SnapshotWaterMark").gameObject.activeSelf);
        Assert.Equal(0f, UICamera.mainCamera.depth);

        Transform close = shown.transform.Find("Content/ButtonClose");
        EventDelegate.Add(close.GetComponent<UIButton>().onClick, shown.GetComponent<Snapshot>().OnButtonClick);   // wired in the prefab
        int ads = Services.Ads.FullScreenRequests.Count;
        close.SendMessage("OnClick");
        Assert.False(shown.Content.activeSelf);
        Assert.Equal(ads + 1, Services.Ads.FullScreenRequests.Count);
    }

    // Once anything is bought the store button goes; the home button restarts the home farm.
    [Fact]
    public void TheMenuDropsTheStoreWhenBoughtAndItsHomeButtonRestartsTheFarm()
    {
        Services.Billing.MarkPurchasedForTest("unlock");
        OpenHome();
        Host.RunFrame();
        Assert.Null(m_menu.Find("but_store"));
        Assert.Null(m_menu.Find("icon_gamecenter"));

        Press("but_meue");
        Press("but_home");
        Assert.Equal("ApplicationStart", PBase.SceneParam);
        Assert.Equal("HomeScene", GetStatic(typeof(LoadingScene), "ToSceneName"));
    }
}

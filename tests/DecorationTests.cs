using UnityEngine;
using Xunit;
using static HomeFarmTests;

// The home scene of HomeFarmTests: its camera puts the ground's origin at the screen's centre
// (512, 384), 76.8 screen pixels a metre.
public class DecorationTests : GameTest
{
    const string Swing = "HomeScene/Decorate/sc_dec_009";   // 200 coins, sells for 170
    const string Fence = "HomeScene/Decorate/sc_dec_fence_01";

    DataCenter m_data;
    HomeScene m_home;

    public DecorationTests()
    {
        m_data = OpenSave();
        m_data.GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
        Prefab(Swing).AddComponent<BoxCollider>();
        Prefab(Fence).AddComponent<BoxCollider>();
    }

    void OpenHome()
    {
        m_home = MakeHomeScene();
        Host.Run(1f);
    }

    // Opens the store and drags its swing out onto the ground at (3, 1).
    Decorate DragSwingOut(bool blocked = false)
    {
        TouchAt(GameObject.Find("UI Root/Screen_BottomLeft/ButtonDecorate"), "OnClick", null, 0, 0);
        Host.Run(0.5f);
        GameObject item = GameObject.Find("UI Root/Screen_Left/DecorateStore/ScrollView/ScrollView_1/sc_dec_009");
        TouchAt(item, "OnPress", true, 100, 440);
        TouchAt(item, "OnDragStart", null, 160, 440);
        TouchAt(item, "OnDrag", Vector2.zero, 742.4f, 460.8f);
        Host.RunFrame();
        if (blocked)
            Block();
        TouchAt(item, "OnDragEnd", null, 742.4f, 460.8f);
        TouchAt(item, "OnPress", false, 742.4f, 460.8f);
        Host.RunFrame();
        return System.Array.Find(Object.FindObjectsOfType<Decorate>(), d => d.name == "sc_dec_009");
    }

    // Holds the fence standing at (1, 1) until it lifts, and drags it 2 m east.
    GameObject HoldAndDragFence()
    {
        GameObject fence = GameObject.Find("sc_dec_fence_01");
        TouchAt(fence, "OnPress", true, 588.8f, 460.8f);
        Host.Run(1f);
        TouchAt(fence, "OnDrag", Vector2.zero, 742.4f, 460.8f);
        return fence;
    }

    void TapGround()
    {
        m_home.SendMessage("OnScreenClick");
        Host.Run(0.5f);
    }

    // Job 5: an item dragged out of the store costs its price and, once let go, is saved where
    // it stands.
    [Fact]
    public void DraggingAStoreItemOutBuysItAndSavesItWhereItStands()
    {
        m_data.Coins.AddCoins(500, Vector3.zero, false, false, false);
        OpenHome();

        Decorate swing = DragSwingOut();
        TapGround();

        Assert.Equal(300, m_data.Coins.GetTotalCoins());
        Assert.True(m_data.Decorate.IsOwnedDecorate("sc_dec_009"));
        DataCenter.DecorateInfo row = Assert.Single(m_data.Decorate.GetAllDecorate());
        Assert.Equal(Swing, row.prefab);
        Assert.Equal(3f, row.position.x, 3);
        Assert.Equal(1f, row.position.z, 3);
        Assert.Equal(row.id, swing.DbId);
    }

    // Job 6: a decoration held, dragged 2 m, turned and let go, and another one sold, are kept
    // so in the save file.
    [Fact]
    public void MovedTurnedAndSoldDecorationsAreKeptInTheSaveFile()
    {
        int moved = m_data.Decorate.InsertDecorate(Fence, new Vector3(1, 0, 1), Vector3.zero);
        m_data.Decorate.InsertDecorate(Swing, new Vector3(-3, 0, -2), Vector3.zero);
        OpenHome();

        TouchAt(HoldAndDragFence(), "OnPress", false, 742.4f, 460.8f);
        PressToolbarButton("ToolbarDecorate", "ButtonRotate");
        Host.Run(0.5f);
        TapGround();

        TouchAt(GameObject.Find("sc_dec_009"), "OnPress", true, 281.6f, 230.4f);
        Host.Run(1f);
        PressToolbarButton("ToolbarDecorate2", "ButtonDelete");
        Assert.Equal("You'll get 170G by selling this, are you sure?", Answer("ButtonYES"));
        Host.Run(0.5f);

        Assert.Equal(170, m_data.Coins.GetTotalCoins());
        Assert.Null(GameObject.Find("sc_dec_009"));
        m_data.CloseDb();
        m_data.OpenDb();
        DataCenter.DecorateInfo row = Assert.Single(m_data.Decorate.GetAllDecorate());
        Assert.Equal(moved, row.id);
        Assert.Equal(3f, row.position.x, 3);
        Assert.Equal(1f, row.position.z, 3);
        Assert.Equal(270f, row.rotation.y, 3);
    }

    // Short coins buy nothing; an item let go where something stands is taken back unpaid; a
    // decoration moved onto such a place goes back and its row stays.
    [Fact]
    public void ShortCoinsOrABlockedPlaceChangeNothing()
    {
        int id = m_data.Decorate.InsertDecorate(Fence, new Vector3(1, 0, 1), Vector3.zero);
        m_data.Coins.AddCoins(100, Vector3.zero, false, false, false);
        OpenHome();

        Assert.Null(DragSwingOut());
        Assert.Equal("Sorry, the coins are not enough. Hurry to earn more!", Answer("ButtonOK"));
        m_data.Coins.AddCoins(400, Vector3.zero, false, false, false);
        TapGround();
        DragSwingOut(true);
        TapGround();
        Assert.Null(System.Array.Find(Object.FindObjectsOfType<Decorate>(), d => d.name == "sc_dec_009"));
        Assert.Equal(500, m_data.Coins.GetTotalCoins());

        GameObject fence = HoldAndDragFence();
        Block();
        TapGround();
        Assert.Equal(1f, fence.transform.position.x, 3);
        DataCenter.DecorateInfo row = Assert.Single(m_data.Decorate.GetAllDecorate());
        Assert.Equal(id, row.id);
        Assert.Equal(1f, row.position.x, 3);
    }

    // A decoration with no template is held into edit mode with the toolbar that does not turn.
    [Fact]
    public void ADecorationWithNoTemplateIsEditedWithTheToolbarThatDoesNotTurn()
    {
        const string Nameless = "HomeScene/Decorate/sc_dec_nameless";
        Prefab(Nameless).AddComponent<BoxCollider>();
        m_data.Decorate.InsertDecorate(Nameless, new Vector3(1, 0, 1), Vector3.zero);
        OpenHome();

        GameObject nameless = GameObject.Find("sc_dec_nameless");
        TouchAt(nameless, "OnPress", true, 588.8f, 460.8f);
        Host.Run(1f);
        Assert.True(nameless.GetComponent<Decorate>().IsEditMode);
        Assert.Same(nameless.transform, GameObject.Find("UI Root/Screen_Center/ToolbarDecorate2").GetComponent<WJNGUIFollow3D>().Follow3DTransform);
    }

    // The placing plane touches another object, as the engine tells it.
    static void Block()
    {
        var other = new GameObject("rock").AddComponent<BoxCollider>();
        GameObject.Find("Art/MovingPlane").SendMessage("OnTriggerEnter", other);
    }

    // What the decoration's toolbar sends when one of its buttons is pressed.
    static void PressToolbarButton(string toolbar, string button)
    {
        var events = GameObject.Find("UI Root/Screen_Center/" + toolbar).GetComponent<WJNGUIEventDelegate>();
        Click(FindOrMake(events.gameObject, button), events.EventTarget, events.OnClickMethod);
    }
}

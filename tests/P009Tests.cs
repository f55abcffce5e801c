using UnityEngine;
using Xunit;

public class P009Tests : GameTest
{
    static readonly string[] Foods = { "Flour", "Egg", "BlueBerries", "Cream", "Jam", "Milk", "Strawberry" };

    P009Scene m_scene;
    GameObject m_door;

    // The objects the P009 scene file holds: the oven (door and fire ahead of the main camera),
    // its bread box, the wood, the food desk and panel in the UI, the bread dialog.
    void MakeScene(string bread)
    {
        OpenSave();
        var uiRoot = MakeUIRoot().transform;
        FurnishGamePrefabs();
        PBase.SceneParam = bread;

        var oven = Make("sc_machine_001", Make("sc_dynamic", Make("Art").transform).transform);
        var machine = Make("sc_machine_001", oven.transform);
        machine.AddComponent<Animation>();
        m_door = Make("door", machine.transform, collider: true);
        m_door.transform.position = new Vector3(0, 0, 10);
        Make("fire", machine.transform, collider: true).transform.position = new Vector3(0, 0, 10);
        var box = Make("sc_machine_001_bread", oven.transform);
        for (int i = 1; i <= 6; i++)
            Make("p009_bread_0" + i, box.transform).SetActive(false);
        box.SetActive(false);
        var wood = Make("sc_firewood", oven.transform.parent);
        for (int i = 0; i < 2; i++)
        {
            var log = Make("wood" + i, wood.transform);
            log.transform.position = new Vector3(0, 0, 5);
            log.AddComponent<MeshRenderer>();
        }
        Make("fire01");
        Make("plane", Make("DragCollider").transform);
        Make("CameraPath").AddComponent<iTweenPath>().pathName = "CameraPath";

        var desk = Make("FoodDesk", uiRoot);
        foreach (string food in Foods)
        {
            var kind = Make(food, desk.transform);
            for (int i = 1; i <= 4; i++)
                Make(food + "_" + i, kind.transform);
        }
        for (int i = 1; i <= 5; i++)
            Make("Point" + i, desk.transform);
        var panel = MakeRecipePanel("FoodPanel", "Food", uiRoot);
        var dialog = MakeSelectDialog("SelectBreadDialog", uiRoot, "Bread1", "Bread2", "Bread3", "Bread4", "Bread5", "Bread6");

        var go = Make("P009Scene");
        go.SetActive(false);
        m_scene = go.AddComponent<P009Scene>();
        m_scene.FoodDesk = desk;
        m_scene.FoodPanel = panel;
        m_scene.SelectBreadDialog = dialog;
        dialog.GetComponent<WJNGUIEventDelegate>().EventTarget = go;
        go.SetActive(true);
        BeginTouch();
        Host.RunFrame();
    }

    GameObject Food(string name)
    {
        Transform t = m_scene.FoodDesk.transform.Find(name.Remove(name.IndexOf('_')) + "/" + name);
        return t == null ? null : t.gameObject;
    }

    string Label(int slot)
    {
        return m_scene.FoodPanel.transform.Find("LabelFood" + slot).GetComponent<UILabel>().text;
    }

    P009BreadTemplate Recipe()
    {
        return (P009BreadTemplate)GetField(m_scene, "m_breadTemplate");
    }

    // Job 27: a bread chosen in the dialog, the door opened, its foods put in, the wood in the
    // fire: the foods are used up and the baked bread goes to the warehouse with its coins.
    [Fact]
    public void ChosenBreadIsBakedIntoTheWarehouse()
    {
        MakeScene("");
        int coins = DataManager.DataCenter.Coins.GetTotalCoins();
        Host.Run(1f);
        GameObject.Find("UI Root/SelectBreadDialog/Content/ButtonBread2").SendMessage("OnClick");
        Host.Run(1f);
        Assert.False(m_scene.SelectBreadDialog.activeSelf);
        m_door.SendMessage("OnClick");
        Host.Run(2f);

        P009BreadTemplate recipe = Recipe();
        Assert.Equal("S008", recipe.GoodsId);
        foreach (string food in Foods)
        {
            int need = (int)typeof(P009BreadTemplate).GetField(food).GetValue(recipe);
            for (int i = 1; i <= need; i++)
                Touch(Food(food + "_" + i), Vector2.zero);
            Host.Run(0.5f);
            for (int i = 1; i <= 4; i++)
                Assert.Equal(i > need, Food(food + "_" + i) != null);
        }
        Host.Run(3f);
        foreach (Transform wood in GameObject.Find("Art/sc_dynamic/sc_firewood").transform)
            Touch(wood.gameObject, Vector2.zero);
        Host.Run(15f);

        Assert.Equal(1, DataManager.DataCenter.Repertory.GetGoodsCount("S008"));
        Assert.Equal(coins + recipe.Coins, DataManager.DataCenter.Coins.GetTotalCoins());
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal("P009", PBase.SceneParam);
    }

    // A bread given by the scene parameter (a delivery task's) skips the dialog; a food the bread
    // does not need, or one more than it needs, comes back uncounted.
    [Fact]
    public void OnlyTheBreadsFoodsGoIn()
    {
        MakeScene("1");
        Host.Run(1f);
        Assert.False(m_scene.SelectBreadDialog.activeSelf);
        Assert.Equal(string.Empty, PBase.SceneParam);
        m_door.SendMessage("OnClick");
        Host.Run(2f);

        P009BreadTemplate recipe = Recipe();
        Assert.Equal("S007", recipe.GoodsId);
        Assert.Equal("0/" + recipe.Flour, Label(1));
        Touch(Food("BlueBerries_1"), Vector2.zero);
        Host.Run(0.5f);
        Assert.NotNull(Food("BlueBerries_1"));
        for (int i = 1; i <= recipe.Flour + 1; i++)
            Touch(Food("Flour_" + i), Vector2.zero);
        Host.Run(0.5f);
        Assert.Equal(recipe.Flour + "/" + recipe.Flour, Label(1));
        Assert.NotNull(Food("Flour_" + (recipe.Flour + 1)));
    }

    // In the guide's car task the bread game cannot be left; once the bread is made, going home
    // moves the guide on to selling it.
    [Fact]
    public void TheGuidesBreadCannotBeLeftAndMovesTheGuideOn()
    {
        FurnishMessageBox();
        MakeScene("1");
        DataManager.DataCenter.GameGuide.Phase = DataCenter.GameGuidePhase.sWaitCarTask;
        SetStatic(typeof(LoadingScene), "ToSceneName", string.Empty);
        m_scene.SendMessage("OnGobackClick");
        Host.Run(1f);
        Assert.Equal(GameGuideTemplate.Tem("P009", "1").Text, Answer("ButtonOK", 1f));
        Assert.Equal(string.Empty, GetStatic(typeof(LoadingScene), "ToSceneName"));

        m_scene.SendMessage("OnGotoHomeScene");
        Assert.Equal(DataCenter.GameGuidePhase.sBeginCarTaskSell, DataManager.DataCenter.GameGuide.Phase);
        Assert.Equal("HomeScene", GetStatic(typeof(LoadingScene), "ToSceneName"));
    }
}

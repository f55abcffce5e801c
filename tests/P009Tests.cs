using UnityEngine;
using Xunit;

public class P009Tests : GameTest
{
    static readonly string[] Foods = { "Flour", "Egg", "BlueBerries", "Cream", "Jam", "Milk", "Strawberry" };

    P009Scene m_scene;
    GameObject m_door;

    static GameObject Make(string name, Transform parent = null, bool collider = false)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        if (collider)
            go.AddComponent<BoxCollider>();
        return go;
    }

    public override void Dispose()
    {
        UICamera.currentTouch = null;
        base.Dispose();
    }

    // The objects the P009 scene file holds: the oven (door and fire ahead of the main camera),
    // its bread box, the wood, the food desk and panel in the UI, the bread dialog.
    void MakeScene(string bread)
    {
        OpenSave();
        var uiRoot = MakeUIRoot().transform;
        Prefab("UI/Common/Prefabs/Goback", "button").AddComponent<UIAnchor>();
        Prefab("UI/Common/Prefabs/Snapshot").AddComponent<Snapshot>();
        Prefab("Particles/GameCompleted/EffectRoot", "winner");
        PBase.SceneParam = bread;

        var oven = Make("sc_machine_001", Make("sc_dynamic", Make("Art").transform).transform);
        var machine = Make("sc_machine_001", oven.transform);
        machine.AddComponent<Animation>();
        m_door = Make("door", machine.transform, true);
        m_door.transform.position = new Vector3(0, 0, 10);
        Make("fire", machine.transform, true).transform.position = new Vector3(0, 0, 10);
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
            for (int i = 1; i <= 3; i++)
                Make(food + "_" + i, kind.transform);
        }
        for (int i = 1; i <= 5; i++)
            Make("Point" + i, desk.transform);
        var panel = Make("FoodPanel", uiRoot);
        for (int i = 1; i <= 3; i++)
        {
            Make("SpriteFood" + i, panel.transform).AddComponent<UISprite>();
            Make("LabelFood" + i, panel.transform).AddComponent<UILabel>();
            Make("SpriteOK" + i, panel.transform).SetActive(false);
            Make("effect" + i, panel.transform).SetActive(false);
        }
        var dialog = Make("SelectBreadDialog", uiRoot);
        Make("ButtonBread1", Make("Content", dialog.transform).transform, true);
        dialog.SetActive(false);

        var go = Make("P009Scene");
        go.SetActive(false);
        m_scene = go.AddComponent<P009Scene>();
        m_scene.FoodDesk = desk;
        m_scene.FoodPanel = panel;
        m_scene.SelectBreadDialog = dialog;
        go.SetActive(true);
        UICamera.currentTouch = new UICamera.MouseOrTouch();
        UICamera.currentTouchID = 1;
        Host.RunFrame();
    }

    // Drags a thing by nothing while it lies over its target, and lets it go.
    static void Drop(GameObject go)
    {
        go.SendMessage("OnPress", true);
        go.SendMessage("OnDragStart");
        go.SendMessage("OnDrag", Vector2.zero);
        go.SendMessage("OnPress", false);
    }

    // Job 27: the door opened, the bread's foods put in, the wood in the fire: the baked bread
    // goes to the warehouse with its coins, and the foods used are gone from the desk.
    [Fact]
    public void BakedBreadGoesToTheWarehouse()
    {
        MakeScene("2");
        Host.Run(1f);
        int coins = DataManager.DataCenter.Coins.GetTotalCoins();
        m_door.SendMessage("OnClick");
        Host.Run(2f);

        var template = (P009BreadTemplate)typeof(P009Scene).GetField("m_breadTemplate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(m_scene);
        foreach (string food in Foods)
        {
            int need = (int)typeof(P009BreadTemplate).GetField(food).GetValue(template);
            for (int i = 1; i <= need; i++)
                Drop(m_scene.FoodDesk.transform.Find(food + "/" + food + "_" + i).gameObject);
            Host.Run(0.5f);
        }
        Host.Run(3f);
        foreach (Transform wood in GameObject.Find("Art/sc_dynamic/sc_firewood").transform)
            Drop(wood.gameObject);
        Host.Run(15f);

        Assert.Equal(1, DataManager.DataCenter.Repertory.GetGoodsCount("S008"));
        Assert.Equal(coins + template.Coins, DataManager.DataCenter.Coins.GetTotalCoins());
    }
}

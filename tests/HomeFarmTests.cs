/*
 * Tests that the home farm scene rebuilds a saved farm, and builds the home scene's objects for
 * the other test classes. MakeHomeScene sets up the UI root, a top-down orthographic main camera,
 * screen anchors and popup prefabs. It then creates every object path the scene's components look
 * up: buildings, the three animal pens with their animals' paths, fields, trees, the placing plane
 * and arrow, and a shut decoration store. It ends by adding HomeScene to the camera and making the
 * task center. The restoring test writes the save before the scene exists, so the scene can only
 * get the farm from the save.
 */
using Holoville.HOTween.Path;
using UnityEngine;
using Xunit;

public class HomeFarmTests : GameTest
{
    // Job 3: the home farm comes back as it was saved: moved buildings, the pen's chosen fence,
    // cut trees gone, and the decorations of the save file rebuilt in their place.
    [Fact]
    public void HomeSceneRestoresTheSavedFarm()
    {
        DataCenter data = OpenSave();
        // The guide is set to completed, so the farm is checked without any guide phase in play.
        data.GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
        // A temporary object named like the bread machine carries the saved transform; it is
        // destroyed before the scene is built, so only the save holds the position (5, 9, 6).
        var moved = new GameObject("sc_machine_001");
        moved.transform.position = new Vector3(5, 9, 6);
        data.SaveTransform(moved);
        Object.DestroyImmediate(moved);
        data.SetAnimalFence("Pig", "HomeScene/prefab/sc_dressup_03");
        // The prefab's root is named fence_03, which is the name the test later expects to find
        // under the pig pen's dressup object.
        Prefab("HomeScene/prefab/sc_dressup_03", "fence_03");
        // The id returned here is the one the rebuilt Decorate must report as DbId.
        int id = data.Decorate.InsertDecorate("HomeScene/Decorate/sc_dec_009", new Vector3(3, 7, 4), new Vector3(0, 90, 0));
        data.SetTreeVisible("tree_01", false);

        MakeHomeScene();
        Host.Run(1f);

        Transform bread = GameObject.Find("Art/scene_land/sc_machine/sc_machine_001").transform;
        // The saved y of 9 comes back as 0: the restored building keeps the saved x and z and sits
        // on the ground.
        Assert.Equal(new Vector3(5, 0, 6), bread.position);
        Assert.NotNull(bread.GetComponent<Build>());
        Assert.NotNull(GameObject.Find("Art/scene_land/animal/an_pigpen/sc_pigpen_dressup/fence_03"));
        Assert.Equal(3, GameObject.Find("Art/scene_land/sc_field/sc_field_03").GetComponent<RailingPlantLand>().LandNo);
        // GameObject.Find returns null for objects that are inactive or destroyed, so either one
        // satisfies the check that the hidden tree is gone.
        Assert.Null(GameObject.Find("Art/scene_land/cut the tree/tree_01"));
        Assert.NotNull(GameObject.Find("Art/scene_land/cut the tree/tree_02").GetComponent<Tree>());

        Decorate dec = GameObject.Find("sc_dec_009").GetComponent<Decorate>();
        Assert.Equal(id, dec.DbId);
        // The decoration saved at y 7 is placed at y 0.4, with the saved x and z kept.
        Assert.Equal(new Vector3(3, 0.4f, 4), dec.transform.position);
        Assert.Equal(90f, dec.transform.localRotation.eulerAngles.y, 3);
    }

    // The home scene file's objects that HomeScene and the parts it starts look for, with its
    // TaskCenter. The main camera looks straight down from 10 m: the screen's centre is the
    // ground's origin and 76.8 screen pixels are a metre.
    internal static HomeScene MakeHomeScene()
    {
        MakeUIRoot();
        GameObject camera = GameObject.Find("Main Camera");
        camera.GetComponent<Camera>().orthographic = true;
        camera.transform.position = new Vector3(0, 10, 0);
        // A 90 degree turn about x points the camera's forward axis down the y axis, onto the
        // ground.
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<WJMoveZoomScreen>();
        FindOrMake("UI Root/Screen_BottomLeft").AddComponent<UIAnchor>();
        FindOrMake("UI Root/Screen_BottomRight").AddComponent<UIAnchor>();
        GameObject menu = Prefab("UI/Common/Prefabs/PopupMenu");
        menu.AddComponent<LBPopupMenu>();
        menu.AddComponent<PopupMenu>();
        Prefab("UI/Common/Prefabs/Snapshot").AddComponent<Snapshot>();
        FurnishMessageBox();

        new GameObject("_LBLibraryUnity_");
        FindOrMake("Art/scene_land/sc_house/sc_house_001/sc_house_001_LV1").AddComponent<Animation>();
        // Every building template except the one keyed "Home" gets an Animation on the object at
        // its path and name; the house's level 1 part got one on the line above.
        foreach (BuildTemplate t in BuildTemplate.Dic().Values)
            if (t.key != "Home")
                FindOrMake(t.GameObjectPath + "/" + t.GameObjectName).AddComponent<Animation>();
        foreach (string animal in new[] { "pig", "cow", "sheep" })
        {
            string pen = "Art/scene_land/animal/an_" + animal + "pen/";
            FindOrMake(pen + "sc_" + animal + "pen_dressup").AddComponent<MeshRenderer>();
            // Each pen gets only the animal templates whose object name contains that pen's
            // lowercase animal name. Each of those animals gets two two-point paths, one along x
            // and one along z, plus an animated child and its feed object.
            foreach (P003AnimalTemplate a in P003AnimalTemplate.Dic().Values)
            {
                if (!a.GameObjectName.Contains(animal))
                    continue;
                GameObject go = FindOrMake(pen + a.GameObjectName);
                go.AddComponent<HOPath>().Points = new[] { Vector3.zero, Vector3.right };
                go.AddComponent<HOPath>().Points = new[] { Vector3.zero, Vector3.forward };
                FindOrMake(pen + a.GameObjectName + "/animal").AddComponent<Animation>();
                FindOrMake(pen + a.FeedGameObjectName);
            }
        }
        // Fields 01 to 04 each get a rubbish child.
        for (int i = 1; i <= 4; i++)
            FindOrMake("Art/scene_land/sc_field/sc_field_0" + i + "/rubbish");
        foreach (string path in new[] { "cut the tree/tree_01", "cut the tree/tree_02", "sc_obj/butterfly", "sc_obj/fish" })
            FindOrMake("Art/scene_land/" + path);
        FindOrMake("UI Root/Screen_Center/ToolbarAnimal").AddComponent<WJNGUIEventDelegate>().gameObject.AddComponent<WJNGUIFollow3D>();

        // Placing: the plane under what moves, the hold arrow, the decorations' two toolbars.
        GameObject planeGo = FindOrMake("Art/MovingPlane");
        // The plane is made inactive before its components are added, so their Awake only runs
        // once something activates it.
        planeGo.SetActive(false);
        planeGo.AddComponent<MeshRenderer>();
        var plane = planeGo.AddComponent<MovingPlane>();
        var moveUp = FindOrMake("UI Root/DecorateMoveUp").AddComponent<DecorateMoveUp>();
        moveUp.Follow3D = moveUp.gameObject.AddComponent<WJNGUIFollow3D>();
        moveUp.SpriteAnimation = moveUp.gameObject.AddComponent<UISpriteAnimation>();

        // The decoration store, shut, with one item.
        GameObject storeGo = FindOrMake("UI Root/Screen_Left/DecorateStore");
        // The store is likewise inactive while it is filled in, so DecorateStore's Awake waits
        // until the store is opened.
        storeGo.SetActive(false);
        FindOrMake(storeGo, "ScrollView/ScrollView_1").AddComponent<UIScrollView>();
        GameObject item = FindOrMake(storeGo, "ScrollView/ScrollView_1/sc_dec_009");
        FindOrMake(item, "LabelCoins").AddComponent<UILabel>();
        FindOrMake(item, "SpriteDecorate").AddComponent<UISprite>();
        FindOrMake(storeGo, "TabButtons/ButtonTab_1").AddComponent<UIButton>();
        FindOrMake(storeGo, "Bg").AddComponent<UISprite>().SetDimensions(300, 768);
        var store = storeGo.AddComponent<DecorateStore>();
        // The item's delegate forwards press and drag events by method name to the store object,
        // where DecorateStore receives them.
        var itemEvents = item.AddComponent<WJNGUIEventDelegate>();
        itemEvents.EventTarget = storeGo;
        itemEvents.OnPressMethod = "OnItemPress";
        itemEvents.OnDragStartMethod = "OnItemDragStart";
        itemEvents.OnDragMethod = "OnItemDrag";
        itemEvents.OnDragEndMethod = "OnItemDragEnd";
        // These store fields point at the decorate button, the drag root, the arrow, the shared
        // moving plane, and both decoration toolbars with their follow components.
        store.ButtonDecorate = FindOrMake("UI Root/Screen_BottomLeft/ButtonDecorate").AddComponent<UIButton>();
        store.DecorateDragRoot = FindOrMake("UI Root/DecorateDragRoot");
        store.SpriteArrow = FindOrMake(storeGo, "SpriteArrow");
        store.DecorateMovingPlaneInstance = plane;
        store.DecorateToolbarEventDelegate = FindOrMake("UI Root/Screen_Center/ToolbarDecorate").AddComponent<WJNGUIEventDelegate>();
        store.DecorateToolbarFollow = store.DecorateToolbarEventDelegate.gameObject.AddComponent<WJNGUIFollow3D>();
        store.DecorateToolbarEventDelegate2 = FindOrMake("UI Root/Screen_Center/ToolbarDecorate2").AddComponent<WJNGUIEventDelegate>();
        store.DecorateToolbarFollow2 = store.DecorateToolbarEventDelegate2.gameObject.AddComponent<WJNGUIFollow3D>();

        // The camera is active, so AddComponent runs HomeScene's Awake at once; the store and
        // plane fields below are set after that but before its Start on the next frame.
        var home = camera.AddComponent<HomeScene>();
        home.DecorateStoreInstance = store;
        home.BuildMovingPlaneInstance = plane;
        // Clicks on the decorate button are sent to OnButtonClick on the camera, which is where
        // HomeScene lives.
        var buttonEvents = store.ButtonDecorate.gameObject.AddComponent<WJNGUIEventDelegate>();
        buttonEvents.EventTarget = camera;
        buttonEvents.OnClickMethod = "OnButtonClick";
        TaskTests.MakeTaskCenter();
        return home;
    }
}

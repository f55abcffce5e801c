/*
 * Tests a friend's scene and how the player leaves it. Each test opens a save, sets the guide
 * phase and builds the scene with MakeFriendScene. It then presses a button or Escape. Scene
 * changes pass through the loading screen: MakeLoadingScreen builds its objects after the press,
 * and about 3 s of running fills Application.loadedLevelName, which stays null until then. The
 * helpers build objects through FindOrMake, so calling them again reuses objects that already
 * exist.
 */
using UnityEngine;
using Holoville.HOTween.Path;
using Xunit;

public class FriendTests : GameTest
{
    // Job 20: each visit goes to the next friend through the loading screen, wrapping after the
    // sixth; a friend's pens walk their animals and keep the friend's own fence.
    [Fact]
    public void VisitsGoToTheNextFriendAndWrapAfterTheSixth()
    {
        // With the guide completed, no guide step takes part in the visit.
        OpenSave().GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
        DataManager.DataCenter.SetAnimalFence("Pig", "Prefabs/Fence/fence_02");
        // A stored index of 5 makes the first visit go to "FriendScene 6" and the second wrap to
        // "FriendScene 1".
        Singleton<UserData>.Instance.SetValue("FriendSceneIndex", 5);
        MakeFriendScene();
        Transform pigpen = GameObject.Find("Art/scene_land/animal/an_pigpen").transform;
        GameObject fence = pigpen.Find("sc_pigpen_dressup").gameObject;
        // The pig's start position. After 1 s it must differ, which shows the pig walking its
        // HOPath.
        Vector3 pigStart = pigpen.Find("an_pig_001_lod_1").localPosition;
        Host.Run(1f);
        // Unity's == on a destroyed object returns true, so this checks that the fence was not
        // destroyed, which Assert.NotNull would miss.
        Assert.False(fence == null);
        Assert.NotEqual(pigStart, pigpen.Find("an_pig_001_lod_1").localPosition);

        foreach (string friend in new[] { "FriendScene 6", "FriendScene 1" })
        {
            // The click goes to the button in the FriendUI prefab, whose event delegate is set to
            // OnFriendUIButtonClick in MakeFriendScene.
            GameObject.Find("UI Root/FriendUI/BottomRight/ButtonFriend").SendMessage("OnClick");
            // The loading screen is made only after the click, the way a scene load would bring it
            // in.
            MakeLoadingScreen();
            Host.Run(3f);
            Assert.Equal(friend, Application.loadedLevelName);
            // The next friend's objects are built again, for the following round of the loop.
            MakeFriendScene();
            Host.RunFrame();
        }
    }

    // The guide's friend step talks and moves on to decorating; the back key waits for the
    // guide's end, then goes home.
    [Fact]
    public void GuideStepMovesOnAndBackKeyWaitsForTheGuide()
    {
        OpenSave().GameGuide.Phase = DataCenter.GameGuidePhase.sBeginViewFriend;
        MakeGuidePrefab();
        MakeFriendScene();
        // 8 s gives the guide time to talk and move on. The talk text must match the "Home"
        // template numbered "6".
        Host.Run(8f);
        Assert.Equal(DataCenter.GameGuidePhase.sBeginDecorate, DataManager.DataCenter.GameGuide.Phase);
        Assert.Equal(GameGuideTemplate.Tem("Home", "6").Text, GameGuide.Current.TalkLabelText.text);

        // While the guide is not completed, Escape loads no level. After the phase is set to
        // completed, the same key goes home.
        PressEscape();
        Assert.Null(Application.loadedLevelName);
        DataManager.DataCenter.GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
        PressEscape();
        MakeLoadingScreen();
        Host.Run(3f);
        Assert.Equal("HomeScene", Application.loadedLevelName);
    }

    // Of the friend's popup menu only the home button acts.
    [Fact]
    public void PopupMenuOnlyGoesHome()
    {
        OpenSave().GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
        MakeFriendScene();
        Host.RunFrame();
        // The picture button loads no level; only the home button leads to HomeScene.
        GameObject.Find("UI Root/PopupMenuFriend/but_pic").SendMessage("OnClick");
        Host.RunFrame();
        Assert.Null(Application.loadedLevelName);
        GameObject.Find("UI Root/PopupMenuFriend/but_home").SendMessage("OnClick");
        MakeLoadingScreen();
        Host.Run(3f);
        Assert.Equal("HomeScene", Application.loadedLevelName);
    }

    static void PressEscape()
    {
        // The key is held for one frame and then released for one frame, so each call is one press
        // and the next call starts from a released key.
        Input.SetKey(KeyCode.Escape, true);
        Host.RunFrame();
        Input.SetKey(KeyCode.Escape, false);
        Host.RunFrame();
    }

    // The friend scene's objects, as its scene file would hold them, and its prefabs.
    static void MakeFriendScene()
    {
        MakeUIRoot();
        // "Main Camera" comes from MakeUIRoot on the line above.
        GameObject.Find("Main Camera").AddComponent<WJMoveZoomScreen>();
        new GameObject("_LBLibraryUnity_");
        GameObject art = new GameObject("Art");
        GameObject land = FindOrMake(art, "scene_land");
        FindOrMake(FindOrMake(land, "sc_obj"), "butterfly");
        FindOrMake(FindOrMake(land, "sc_obj"), "fish");
        GameObject animal = FindOrMake(land, "animal");
        foreach (string name in new[] { "Pig", "Cow", "Sheep" })
        {
            // The animal name is lowercased, so "Pig" gives "an_pigpen" and "sc_pigpen_dressup",
            // the paths the visit test looks up.
            GameObject pen = FindOrMake(animal, "an_" + name.ToLower() + "pen");
            FindOrMake(pen, "sc_" + name.ToLower() + "pen_dressup");
            // Each animal listed for the pen gets an object with an "animal" child that holds an
            // Animation, and a two-point path 4 m along x.
            foreach (P003AnimalTemplate t in P003AnimalTemplate.Lis(name))
            {
                GameObject go = FindOrMake(pen, t.GameObjectName);
                FindOrMake(go, "animal").AddComponent<Animation>();
                go.AddComponent<HOPath>().Points = new[] { Vector3.zero, new Vector3(4, 0, 0) };
            }
        }

        GameObject popup = Prefab("UI/Common/Prefabs/PopupMenuFriend", "but_home", "but_pic");
        // The components are added only while the popup has no PopupMenu. If the same placeholder
        // comes back on a later call, it does not get a second set.
        if (popup.GetComponent<PopupMenu>() == null)
        {
            popup.AddComponent<LBPopupMenu>();
            popup.AddComponent<PopupMenu>().ButtonClickTargetMethod = "OnPopupMenuClick";
            popup.transform.Find("but_home").gameObject.AddComponent<UIButton>();
            popup.transform.Find("but_pic").gameObject.AddComponent<UIButton>();
            // The FriendUI prefab is furnished inside the same guard, so it is set up together
            // with the popup.
            GameObject friendUI = Prefab("UI/Home/Prefabs/FriendUI", "BottomLeft", "BottomRight/ButtonFriend");
            friendUI.AddComponent<WJNGUIEventDelegate>().OnClickMethod = "OnFriendUIButtonClick";
            friendUI.transform.Find("BottomLeft").gameObject.AddComponent<UIAnchor>();
            friendUI.transform.Find("BottomRight").gameObject.AddComponent<UIAnchor>();
            friendUI.transform.Find("BottomRight/ButtonFriend").gameObject.AddComponent<BoxCollider>();
        }
        // FriendScene is added last, so all the objects above exist when it starts.
        new GameObject("FriendScene").AddComponent<FriendScene>();
    }

    // The loading screen's scene objects, as its scene file would hold them.
    static void MakeLoadingScreen()
    {
        // The LoadingScene fields are set right after the component is added. SpriteBg holds the
        // object itself; the other fields hold its components.
        LoadingScene loading = new GameObject("LoadingScene").AddComponent<LoadingScene>();
        loading.SpriteBg = FindOrMake(loading.gameObject, "Bg");
        loading.SpriteBg.AddComponent<UISprite>();
        loading.SpriteLoading = FindOrMake(loading.gameObject, "Loading").AddComponent<UISprite>();
        loading.SpriteLogo = FindOrMake(loading.gameObject, "Logo").AddComponent<UISprite>();
        loading.LabelTips = FindOrMake(loading.gameObject, "Tips").AddComponent<UILabel>();
    }
}

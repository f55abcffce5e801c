using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    // Job 1: splash, the save database, the home scene.
    [Fact]
    public void FirstRunOpensTheSaveAndLoadsTheHomeScene()
    {
        new GameObject("ApplicationScene").AddComponent<ApplicationScene>();
        Host.Run(5f);

        Assert.True(File.Exists(Path.Combine(SaveFolder, "db.sqdb")));
        Assert.Equal("HomeScene", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("isFirstRunAfterInstall", 1));
    }

    // The welcome screen's info dialog: WJAction's sequences scale it in and, on close, out and
    // away.
    [Fact]
    public void TheInfoDialogScalesInAndIsGoneAfterClosing()
    {
        MakeUIRoot();
        Prefab("UI/Common/Prefabs/InfoDialog", "Content", "Content/ButtonClose").AddComponent<InfoDialog>();

        InfoDialog.ShowDialog();
        Host.RunFrame();
        InfoDialog dialog = Object.FindObjectsOfType<InfoDialog>()[0];
        Transform content = dialog.transform.Find("Content");
        Assert.Equal(0.5f, content.localScale.x, 2);
        Host.Run(0.5f);
        Assert.Equal(1f, content.localScale.x, 2);

        Click(content.Find("ButtonClose").gameObject, dialog.gameObject, "OnButtonClick");
        Host.Run(0.3f);
        Assert.True(dialog != null);
        Host.Run(0.3f);
        Assert.True(dialog == null);
    }

    // Job 29: a cold start shows the welcome with the farm's UI hidden; Music mutes and shows it
    // on its button; Play takes the welcome away, brings the UI back and starts the tutorial.
    [Fact]
    public void WelcomeMusicMutesAndPlayShowsTheFarmAndStartsTheTutorial()
    {
        OpenSave();
        MakeGuidePrefab();
        PBase.SceneParam = "ApplicationStart";
        GameObject welcome = Prefab("UI/Home/Prefabs/Welcome", "SpineLogo", "SpineLight", "BottomLeft/ButtonPlay",
            "BottomLeft/ButtonStore", "BottomRight/ButtonGameCenter", "BottomRight/ButtonMusic/Background");
        welcome.AddComponent<UISprite>();
        welcome.transform.Find("SpineLogo").gameObject.AddComponent<SkeletonAnimation>();
        welcome.transform.Find("BottomRight/ButtonMusic").gameObject.AddComponent<UIButton>();
        welcome.transform.Find("BottomRight/ButtonMusic/Background").gameObject.AddComponent<UISprite>();
        foreach (string button in new[] { "BottomLeft/ButtonPlay", "BottomRight/ButtonMusic" })
            welcome.transform.Find(button).gameObject.AddComponent<BoxCollider>();
        welcome.AddComponent<WJNGUIEventDelegate>().OnClickMethod = "OnWelcomeButtonClick";
        HomeFarmTests.MakeHomeScene();
        GameObject farmButtons = GameObject.Find("UI Root/Screen_BottomLeft");
        FindOrMake("UI Root/Screen_Top");
        UISprite menu = FindOrMake("UI Root/PopupMenu").AddComponent<UISprite>();
        Host.Run(1f);
        Assert.False(farmButtons.activeSelf);
        Assert.False(menu.gameObject.activeSelf);

        ClickWelcome("BottomRight/ButtonMusic");
        Assert.True(WJSound2D.Mute);
        Assert.Equal("but_mic_c", GameObject.Find("UI Root/Welcome/BottomRight/ButtonMusic").GetComponent<UIButton>().normalSprite);

        ClickWelcome("BottomLeft/ButtonPlay");
        Host.Run(5f);
        Assert.Null(GameObject.Find("UI Root/Welcome"));
        Assert.True(farmButtons.activeSelf);
        Assert.Equal(1f, menu.alpha);
        string typed = GameGuide.Current.TalkLabelText.text;   // typed out a letter at a time
        Assert.True(typed.Length > 50);
        Assert.StartsWith(typed, GameGuideTemplate.Tem("Home", "1").Text);
    }

    // A click on a welcome button, as NGUI sends it to the button's collider.
    static void ClickWelcome(string button)
    {
        GameObject go = GameObject.Find("UI Root/Welcome/" + button);
        UICamera.lastHit = new RaycastHit { collider = go.GetComponent<Collider>() };
        go.SendMessage("OnClick");
    }
}

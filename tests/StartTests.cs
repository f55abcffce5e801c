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
}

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
}

using UnityEngine;
using Xunit;

public class SceneChangeTests : GameTest
{
    // Job 2: Common.OpenGame goes through the loading screen to the game's scene.
    [Fact]
    public void OpenGameLoadsTheSceneThroughTheLoadingScreen()
    {
        OpenSave();
        var oldScene = new GameObject("HomeObject");

        Common.OpenGame("P001", "Pig", "PigFeed");
        Host.RunFrame();
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.True(oldScene.activeInHierarchy);   // additive: the old scene stays under the screen

        // What the LoadingScene level holds: the screen with its background, sprites and tip.
        var screen = new GameObject("LoadingScene");
        screen.SetActive(false);
        var loading = screen.AddComponent<LoadingScene>();
        loading.SpriteBg = new GameObject("SpriteBg");
        loading.SpriteBg.transform.parent = screen.transform;
        loading.SpriteBg.AddComponent<UISprite>();
        loading.SpriteLoading = loading.SpriteBg.AddComponent<UISprite>();
        loading.SpriteLogo = new GameObject("SpriteLogo").AddComponent<UISprite>();
        loading.SpriteLogo.transform.parent = screen.transform;
        loading.LabelTips = new GameObject("LabelTips").AddComponent<UILabel>();
        loading.LabelTips.transform.parent = screen.transform;
        screen.SetActive(true);

        Host.Run(1f);
        Assert.Contains(loading.LabelTips.text, GameInfoTemplate.Tem("P001").LoadingTip.Split('$'));
        Assert.True(oldScene == null);             // the blank scene unloaded the old one
        Assert.True(screen != null);               // the screen outlives the loads

        Host.Run(3f);
        Assert.Equal("P001Scene", Application.loadedLevelName);
        Assert.True(screen == null);               // released after the fade-out
        Assert.Equal("Pig", PBase.SceneParam);
        Assert.Equal("PigFeed", PBase.SceneParamCallback);
    }
}

/*
 * Drives app startup. OnApplicationStart shows a splash image chosen by screen orientation and
 * opens the database. When the splash has faded in, the first scene loads after one second. A
 * white fade then covers the screen, the splash is released, and the white fades out. Only then
 * does OnSplashHided start the more-games data, rating prompt, full-screen ad preparation and an
 * interstitial, which is skipped on the first run after install. Coming back to the foreground
 * repeats those calls, except ad preparation.
 */
using UnityEngine;

public class ApplicationScene : WJApplication
{
    const string FIRST_SCENE_NAME = "HomeScene";
    const float LOAD_FIRST_SCENE_WAIT_TIME = 1.0f;

    const float SPLASH_WAIT_TIME = 0.0f;

    /// <summary>
    /// Kept so the splash can be released once the white fade fully covers it.
    /// </summary>
    WJScreenFade m_splashFade;
    public override void OnApplicationStart()
    {
        Debug.Log("Screen size:" + Screen.width + "," + Screen.height);
        Debug.Log("Screen dpi:" + Screen.dpi);
        WJSound2D.PlayEffectOneShot("Audio/titlesound", 1f);
        WJUtils.GameCenterLogin();
        ShowSplash();
        DataManager.DataCenter.OpenDb();
    }

    void OnSplashHided()
    {
        WJUtils.UpdateMoreGameData("MORE_GAME_MARKET_ID");
        WJUtils.CheckRatingOnStartup(string.Empty, "If you like this game please rate it to keep free updates coming. Thanks!", "market://details?id=com.torvilor.littledreamfarm", false);
        WJUtils.PrepareAdsFullScreen("ADMOB_FULL_SCREEN_AD_UNIT_ID");
        // The default of 1 makes a missing key count as the first run, and the flag is then stored
        // as 0.
        if (PlayerPrefs.GetInt("isFirstRunAfterInstall", 1) == 1)
        {
            PlayerPrefs.SetInt("isFirstRunAfterInstall", 0);
            PlayerPrefs.Save();
        }
        else
        {
            Common.ShowChartBoost(true, false);
        }
    }


    public override void OnApplicationWillEnterForeground()
    {
        WJUtils.UpdateMoreGameData("MORE_GAME_MARKET_ID");
        WJUtils.CheckRatingOnStartup(string.Empty, "If you like this game please rate it to keep free updates coming. Thanks!", "market://details?id=com.torvilor.littledreamfarm", false);

        Common.ShowChartBoost(true, false);
    }

    public override void OnApplicationDidEnterBackground()
    {

    }

    void LoadFirstScene()
    {        
        PBase.SceneParam = "ApplicationStart";
        Application.LoadLevel(FIRST_SCENE_NAME);
        Invoke("HideSplash", SPLASH_WAIT_TIME);
    }

    void ShowSplash()
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;

        string key;
        float soundTime = 0.0f;
        // Only a strictly wider screen gets the landscape image; a square screen uses the portrait
        // one.
        if (screenWidth > screenHeight)
        {
            key = "Splash/Default-Landscape";
        }
        else
        {
            key = "Splash/Default-Portrait";
        }
        Texture2D mask = Resources.Load<Texture2D>(key);
        m_splashFade = WJScreenFade.ShowScreenFade(WJScreenFade.FadeMode.FadeIn, Color.white, mask, soundTime, 0.0f, 0.0f, OnSplashFadeInComplete, 99);
        // The splash must survive LoadLevel so it still covers the screen while HomeScene loads.
        DontDestroyOnLoad(m_splashFade.gameObject);
    }

    void OnSplashFadeInComplete(WJScreenFade fade)
    {
        Invoke("LoadFirstScene", LOAD_FIRST_SCENE_WAIT_TIME);
    }

    void HideSplash()
    {
        WJScreenFade fade = WJScreenFade.ShowScreenFade(WJScreenFade.FadeMode.FadeIn, Color.white, 0.5f, OnWhiteFadeInComplete, 100);
        fade.gameObject.transform.position += new Vector3(1000, 0, 0);
        // Survives later scene loads as well.
        DontDestroyOnLoad(fade);
        WJUtils.CallAction_Void(ACTION_TYPE.TRY_TO_DISMISS_ACTIONCONTROLLER, string.Empty);
    }

    void OnWhiteFadeInComplete(WJScreenFade fade)
    {
        m_splashFade.Release();
        // The same fade object is reused to fade out, then released in OnWhiteFadeOutComplete.
        fade.ShowScreenFade(WJScreenFade.FadeMode.FadeOut, OnWhiteFadeOutComplete, 0.5f);
    }

    void OnWhiteFadeOutComplete(WJScreenFade fade)
    {
        fade.Release();
        OnSplashHided();
    }
}

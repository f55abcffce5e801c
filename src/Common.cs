/*
 * Gathers static helpers used across scenes: purchase checks, banner and full-screen ad control,
 * product prices and lock data read from plists, 2D and 3D sound playback driven by SoundTemplate
 * entries, scene switching, and rewards for finishing a game. Several pieces of static state link
 * these calls. ShowAds remembers the last banner position, which ShowAdsLastPos and
 * SetUIAnchorOffsetByAds reuse. A counter paces full-screen ads, the lock dictionary is loaded
 * lazily, and a map from sound key to the latest 2D sound id feeds the stop, pause, resume and
 * query helpers. TakeGameRewards is the main reward path: it looks up a GameInfoTemplate by game
 * number and passes its values to the DataManager.DataCenter subsystems.
 */
using UnityEngine;
using System.Collections.Generic;

public class Common
{
    // APP ID
    public enum AppTargetType { iOS, Android_Amazon, Android_Google, WP8, Other };
	public const AppTargetType APP_TARGET = AppTargetType.Android_Google;
    public const string THIS_APP_ID = "YOUR_APP_ID";
	public const string THIS_APP_STORE_URL = "market://details?id=com.example.littledreamfarm";

    public const string URL_TWITTER = "http://twitter.com/examplestudio";
    public const string URL_FACEBOOK = "http://www.facebook.com/ExampleStudio";
    public const string URL_FOR_PARENTS = "http://studio.example/for_parents.html";
    public const string MESSAGE_RESET = "Reset?|Are you sure you want to reset?";
    public const string MESSAGE_GOHOME = "Are you sure you want to start over? All changes will be lost.";
	public const string GOOGLE_ADS_ID = "YOUR_AD_UNIT_ID";
	public const string GOOGLE_ADS_ID_INTERSTITIAL = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	public const string EMAIL_FEEDBACK = "contact@studio.example|Feedback about Little Dream Farm!(Android) V";
    public const string EMAIL_SHARE = "|Little Dream Farm!|Look at the best app for you!\n\nIt's the most fun Kids game.\n\nHere is a link to Little Dream Farm in the App Store: https://play.google.com/store/apps/details?id=com.example.littledreamfarm|";
    public const string URL_MOREGAME_DEF = "market://search?q=examplestudio&c=apps";

    public const string RATE_TITLE = "";
    public const string RATE_MESSAGE = "If you like this game please rate it to keep free updates coming. Thanks!";
    public const string RATE_URL = "market://details?id=com.example.littledreamfarm";
    public const bool RATE_NEW_VERSION_RATE_AGAIN = false;

    public enum AdsPosition { Top, Bottom };

    public const string FACEBOOK_APPID = "YOUR_FACEBOOK_APP_ID";
    public const string FACEBOOK_SHARE = "";
    
    public const string SAVETO_ALBUM_FOLDER = "LittleDreamFarm";

    public const int SESSION_TIME = 30000;

    // 广告
    private static AdsPosition s_lastAdPos = AdsPosition.Bottom;
    /// <summary>
    /// Counts requests since the last full-screen ad and is reset to 0 each time one is shown.
    /// </summary>
    static int s_chartBoostCount = 0;   // chart boost章节计数器

    // 是否购买
    public static bool IsInAppPurchased(string iapId, bool checkAll = true)
    {
        // With checkAll, the product id stored under "_unlockAll_" in the lock plist is passed
        // along with iapId. GetLockIapId supplies "unknown" when that entry has no productId, so a
        // non-null id is passed either way.
        string unlockAllId = null;
        if (checkAll)
        {
            unlockAllId = GetLockIapId("_unlockAll_");
        }
        return WJUtils.IsInAppPurchased(iapId, unlockAllId);
    }

    public static bool IsInAppPurchasedAny()
    {
        return IsInAppPurchased("any", true);
    }

    public static void ShowAds(AdsPosition adPos)
    {
        // No banner is requested while ads are removed or while the game guide has not reached its
        // completed phase. In both cases s_lastAdPos keeps its previous value.
        if (IsAdsRemoved())
        {
            return;
        }

        if (DataManager.DataCenter.GameGuide.Phase != DataCenter.GameGuidePhase.sCompleted)
        {
            return;
        }

        // Stored only when a banner is actually requested, so the last-position helpers follow the
        // latest request that passed both checks.
        s_lastAdPos = adPos;

        int gravity = (adPos == AdsPosition.Top) ? -1 : -2;
        WJUtils.ShowAds(GOOGLE_ADS_ID, '5', -2, gravity);
    }

    public static AdsPosition GetAdsLastPos()
    {
        return s_lastAdPos;
    }

    /// <summary>
    /// Re-runs every check in ShowAds, so it does nothing while ads are removed or the guide is
    /// unfinished.
    /// </summary>
    public static void ShowAdsLastPos()
    {
        ShowAds(s_lastAdPos);
    }

    // 获取广告实际尺寸
    public static Vector2 GetAdsRealSize()
    {
        // Reports a zero size when ads are removed, so layout that depends on the size shifts
        // nothing.
        if (IsAdsRemoved())
        {
            return Vector2.zero;
        }
        return WJUtils.GetAdsRealSize('5');
    }

    public static Vector2 GetAdsRealSizeNgui()
    {
        return WJUtils.Pixel2Ngui(GetAdsRealSize());
    }

    // 广告是否隐藏
    public static bool IsAdsRemoved()
    {
        return WJUtils.IsAdsRemoved();
    } 

    // 广告是否确实显示出来了
    public static bool IsAdsReallyVisible()
    {
        return WJUtils.IsAdsReallyVisible();
    }

    /// <summary>
    /// Shows a mask sprite behind a visible banner and shifts each listed anchor under "UI Root"
    /// clear of it. When no banner is visible, it hides the mask and sets the anchors' vertical
    /// offset to 0. "UI Root" must exist, and each path must resolve to a child carrying a
    /// UIAnchor.
    /// </summary>
    public static void SetUIAnchorOffsetByAds(string[] anchorGoPaths)
    {
        bool isAdsVisible = IsAdsReallyVisible();

        GameObject uiRootGo = GameObject.Find("UI Root");
        Transform uiRootTrans = uiRootGo.transform;
        GameObject adsMaskGo = null;
        // The mask is found by name, so repeated calls reuse one instance instead of adding
        // another each time.
        Transform adsMaskTrans = uiRootTrans.Find("AdsMask");
        if (adsMaskTrans)
        {
            adsMaskGo = adsMaskTrans.gameObject;
        }

        float offsetY = 0f;
        if (isAdsVisible)
        {
            AdsPosition adsPos = GetAdsLastPos();
            Vector2 adsSize = GetAdsRealSizeNgui();

            if (!adsMaskGo)
            {
                // Created from the prefab the first time it is needed and renamed so the Find
                // above locates it on later calls.
                adsMaskGo = NGUITools.AddChild(uiRootGo, Resources.Load("UI/Common/Prefabs/AdsMask") as GameObject);
                adsMaskGo.name = "AdsMask";
            }
            UIAnchor adsUIAnchor = adsMaskGo.GetComponent<UIAnchor>();
            UISprite adsUISprite = adsMaskGo.GetComponent<UISprite>();
            // The mask width is fixed at 1536, and its height is the banner height converted to
            // NGUI units.
            adsUISprite.SetDimensions(1536, (int)adsSize.y);
            // Side and pivot are set together so the mask hugs the same screen edge as the banner.
            if (adsPos == AdsPosition.Bottom)
            {
                adsUIAnchor.side = UIAnchor.Side.Bottom;
                adsUISprite.pivot = UIWidget.Pivot.Bottom;
            }
            else
            {
                adsUIAnchor.side = UIAnchor.Side.Top;
                adsUISprite.pivot = UIWidget.Pivot.Top;
            }

            adsMaskGo.SetActive(true);
            adsUIAnchor.enabled = true;

            // The anchor offset uses the raw pixel height, not the NGUI height used for the mask.
            // For example, a 100-pixel banner at the top gives offsetY = -100, moving the anchors
            // down; at the bottom the sign flips to +100, moving them up.
            Vector2 adsRealSize = GetAdsRealSize();
            offsetY = -adsRealSize.y;
            if (adsPos == AdsPosition.Bottom)
            {
                offsetY = -offsetY;
            }
        }
        else
        {
            if (adsMaskGo && adsMaskGo.activeSelf)
            {
                adsMaskGo.SetActive(false);
            }
        }

        UIAnchor uiAnchor;
        foreach (string anchorGoPath in anchorGoPaths)
        {
            uiAnchor = uiRootTrans.Find(anchorGoPath).GetComponent<UIAnchor>();
            // Anchors are changed only when the offset differs, and each changed UIAnchor is
            // re-enabled so it applies the new offset.
            if (uiAnchor.pixelOffset.y != offsetY)
            {
                uiAnchor.pixelOffset.y = offsetY;
                uiAnchor.enabled = true;
            }
        } 
    }

    /// <summary>
    /// Counts one request, then decides whether to show. Without forcing, the full-screen ad
    /// appears on every fifth request: requests 1 to 4 only count, and request 5 shows the ad and
    /// resets the counter to 0.
    /// </summary>
    public static void ShowChartBoost(bool forceCount = false, bool forceShow = false)
    {
        ChartBoostAddCounter();
        ChartBoostCheckCounterAndShow(forceCount, forceShow);
    }

    public static void ChartBoostAddCounter()
    {
        s_chartBoostCount++;
    }

    public static void ChartBoostCheckCounterAndShow(bool forceCount = false, bool forceShow = false)
    {
        // While ads are removed, only forceShow gets past this point; forceCount alone does not.
        if (WJUtils.IsAdsRemoved() && !forceShow)
        {
            return;
        }

        // The test is for exactly 5. Once the count has passed 5, which can happen while ads are
        // removed, only forceCount or forceShow will trigger a show and reset it.
        if (s_chartBoostCount == 5 || forceCount || forceShow)
        {
            UnityEngine.Debug.Log("show chart boost integration.");
            WJUtils.CallAction_Void(ACTION_TYPE.SHOW_FULL_SCREEN_ADS, string.Empty);
            s_chartBoostCount = 0;
        }
    }

    /// <summary>
    /// 从本地或包中读取产品信息:价格,货币单位
    /// </summary>
    /// <returns>The product info list.</returns>
    public static List<object> GetProductInfoList()
    {
        List<object> list;
        // A copy in the caches folder takes precedence. Otherwise the bundled streaming-assets
        // copy is read as text and re-encoded with Encoding.Default for the parser. Both branches
        // cast the root to List<object>, so the plist root must be an array.
        string cachesProductPlistPath = WJUtils.GetCachesFolderPath(string.Empty) + "Data/Raw/store/productInfo.plist";
        string assetsProductPlistPath = "store/productInfo.plist";
        if (System.IO.File.Exists(cachesProductPlistPath))
        {
            list = (List<object>)PlistCS.Plist.readPlist(cachesProductPlistPath);
        }
        else
        {
            string plistString = WJUtils.ReadStreamingAssetsFileAllText(assetsProductPlistPath);
            list = (List<object>)PlistCS.Plist.readPlist(System.Text.Encoding.Default.GetBytes(plistString));
        }
        return list;
    }

    /// <summary>
    /// 从Product信息中找到指定的IAPID价格信息
    /// </summary>
    /// <returns>The product price by iap identifier.</returns>
    /// <param name="productInfoList">Product info list.</param>
    /// <param name="iapId">Iap identifier.</param>
    public static string GetProductPriceByIapId(List<object> productInfoList, string iapId)
    {
        // Scans the list linearly; the first entry whose productID matches wins, and "unknown" is
        // returned when none does. Each entry must be a dictionary with string productID and
        // productPrice values, or the casts and indexer throw.
        foreach (object obj in productInfoList)
        {
            Dictionary<string, object> productInfoDict = (Dictionary<string, object>)obj;
            if ((string)productInfoDict["productID"] == iapId)
            {
                return (string)productInfoDict["productPrice"];
            }
        }
        return "unknown";
    }

    /// <summary>
    /// 获得GameInfo中指定key的lock开始值
    /// </summary>
    /// <returns>The lock start no.</returns>
    /// <param name="key">Key.</param>
    public static int GetLockStartNo(string key)
    {
        // A missing or non-numeric lock value falls back to 99999. For example, "abc" gives 99999
        // and "3" gives 3.
        string str = GetLockValueByKey(key, "lock");
        int lockStartNo;
        if (string.IsNullOrEmpty(str) || !int.TryParse(str, out lockStartNo))
        {
            return 99999;
        }
        return lockStartNo;
    }

    /// <summary>
    /// 获得指定key的IAP ID
    /// </summary>
    /// <returns>The lock iap id.</returns>
    /// <param name="key">Key.</param>
    public static string GetLockIapId(string key)
    {
        // An empty or missing id becomes "unknown" instead of null.
        string str = GetLockValueByKey(key, "productId");
        if (string.IsNullOrEmpty(str))
        {
            return "unknown";
        }
        return str;
    }


    /// <summary>
    /// Loaded from store/lock.plist on the first lookup and kept for all later ones; each query
    /// reads key and then subKey from it.
    /// </summary>
    static Dictionary<string, object> s_lockDict = null;
    public static string GetLockValueByKey(string key, string subKey)
    {
        if (s_lockDict == null)
        {
            s_lockDict = WJUtils.ReadStreamingAssetsPlist("store/lock.plist");
        }
        return WJUtils.ReadDictStringByKeys(s_lockDict, key, subKey);

    }
    /// <summary>
    /// 播放3DSoundEffect
    /// </summary>
    /// <param name="go">播放声音组件</param>
    /// <param name="soundKey">SoundKey</param>
    public static void PlaySoundEffect3D(GameObject go, string soundKey, int audioSourceIndex = 0)
    {
        AudioSource audio;
        AudioSource[] audios = go.GetComponents<AudioSource>();
        // A new AudioSource is added whenever the object has no more than audioSourceIndex
        // sources. With index 2 and no sources, one source is added, and each later call with
        // index 2 adds another until there are three.
        if (audios.Length <= audioSourceIndex)
        {
            audio = go.AddComponent<AudioSource>();
            audio.playOnAwake = false;
        }
        else
        {
            audio = audios[audioSourceIndex];
        }

        SoundTemplate st;
        // An unknown key is logged and skipped, though a source may already have been added above.
        if (SoundTemplate.Dic().TryGetValue(soundKey, out st) == false)
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return;
        }

        // Name may hold several clip names separated by colons; WJUtils.RandomInt(names.Length)
        // picks which one plays under Audio/.
        string[] names = st.Name.Split(':');
        audio.clip = Resources.Load<AudioClip>("Audio/" + names[WJUtils.RandomInt(names.Length)]);
        audio.loop = st.IsLoop;
        audio.volume = st.Volume;
        audio.rolloffMode = AudioRolloffMode.Linear;
        audio.minDistance = st.MinDistance;
        audio.maxDistance = st.MaxDistance;
        audio.PlayDelayed(st.Delay);

    }

    /// <summary>
    /// 停止当前GO播放
    /// </summary>
    /// <param name="go"></param>
    public static void StopSoundEffect3D(GameObject go, int audioSourceIndex = -1)
    {
        // An index of -1 stops every AudioSource on the object; an index past the end is ignored.
        AudioSource[] audios = go.GetComponents<AudioSource>();
        if (audioSourceIndex == -1)
        {
            foreach (AudioSource audio in audios)
            {
                audio.Stop();
            }
        }
        else if (audioSourceIndex < audios.Length)
        {
            audios [audioSourceIndex].Stop();
        }
    }

    /// <summary>
    /// Maps each sound key to the id of its latest non-one-shot 2D play. A newer play of the same
    /// key overwrites the id, so key-based stop, pause, resume and query reach only the latest
    /// instance.
    /// </summary>
    static Dictionary<string, int> s_soundIds = new Dictionary<string, int>();
    public static int PlaySoundEffect(string soundKey)
    {
        SoundTemplate st;
        if (SoundTemplate.Dic().TryGetValue(soundKey, out st) == false)
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return -1;
        }
        // Delay, loop and volume come from the template, and passing st avoids a second lookup.
        return PlaySoundEffect(soundKey, st.Delay, st.IsLoop, st.Volume, false, st);
    }
    public static void PlaySoundEffectOneShot(string soundKey)
    {
        SoundTemplate st;
        if (SoundTemplate.Dic().TryGetValue(soundKey, out st) == false)
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return;
        }
        PlaySoundEffect(soundKey, st.Delay, st.IsLoop, st.Volume, true, st);
    }

    /// <summary>
    /// Plays one clip chosen from the template's names. One-shot plays return -1 and are not
    /// recorded, so they cannot be stopped or queried by key.
    /// </summary>
    public static int PlaySoundEffect(string soundKey, float delay, bool isLoop, float volume, bool bOneShot = false, SoundTemplate st = null)
    {
        int id = -1;
        if (st == null)
        {
            if (SoundTemplate.Dic().TryGetValue(soundKey, out st) == false)
            {
                Debug.Log("not found SoundEffect key:" + soundKey);
                return -1;
            }
        }

        string[] names = st.Name.Split(':');
        if (names.Length == 0)
        {
            return -1;
        }
        // Random.Range with int bounds excludes the upper bound, so the index always falls inside
        // the array.
        string name = names[Random.Range(0, names.Length)];
        // An empty segment, such as the one after the trailing colon in "a:", plays nothing and
        // returns -1.
        if (name == string.Empty)
        {
            return id;
        }

        if (bOneShot)
        {
            WJSound2D.PlayEffectOneShot("Audio/" + name, volume);
        }
        else
        {
            id = WJSound2D.PlayEffect("Audio/" + name, isLoop, volume, delay);
            // Only a play that returned an id replaces the stored one, so a failed play leaves the
            // previous id in place.
            if (id != -1)
            {
                if (s_soundIds.ContainsKey(soundKey))
                {
                    s_soundIds[soundKey] = id;
                }
                else
                {
                    s_soundIds.Add(soundKey, id);
                }
            }
        }

        return id;

    }

    public static void StopSoundEffect(string soundKey)
    {
        // Keys that were never played, or only played as one-shots, are ignored.
        if (s_soundIds.ContainsKey(soundKey))
        {
            StopSoundEffect(s_soundIds[soundKey]);
        }

    }

    public static void StopSoundEffect(int soundId)
    {
        WJSound2D.StopEffect(soundId);
    }

    public static bool IsPlaySoundEffect(string soundKey)
    {
        bool b = false;
        // Returns false for keys with no recorded id.
        if (s_soundIds.ContainsKey(soundKey))
        {
            b = IsPlaySoundEffect(s_soundIds[soundKey]);
        }
        return b;
    }

    public static bool IsPlaySoundEffect(int soundId)
    {
        return WJSound2D.IsPlaying(soundId);
    }

    public static void PauseEffect(int soundId)
    {
        WJSound2D.PauseEffect(soundId);
    }

    public static void PauseEffect(string soundKey)
    {
        // As with stop and resume, only the latest recorded instance of the key is affected.
        if (s_soundIds.ContainsKey(soundKey))
        {
            PauseEffect(s_soundIds[soundKey]);
        }
    }

    public static void ResumeEffect(int soundId)
    {
        WJSound2D.ResumeEffect(soundId);
    }
    
    public static void ResumeEffect(string soundKey)
    {
        if (s_soundIds.ContainsKey(soundKey))
        {
            ResumeEffect(s_soundIds[soundKey]);
        }
    }

    /// <summary>
    /// Opens the game.
    /// </summary>
    /// <param name="gameName">Game name.</param>
    public static void OpenGame(string gameName, string gameParam = "", string gameParamCallback = "")
    {
        // Before switching, it stops all 2D effects, kills every HOTween tween and hides the
        // banner. It then stores both parameters on PBase before LoadingScene loads gameName.
        WJSound2D.StopAllEffect();
        Holoville.HOTween.HOTween.Kill();
        WJUtils.HideAds();
        Debug.Log("OpenGame: " + gameName + ", Param:" + gameParam + ", ParamCallback:" + gameParamCallback);
        PBase.SceneParam = gameParam;
        PBase.SceneParamCallback = gameParamCallback;
        LoadingScene.GotoScene(gameName);
    }

    /// <summary>
    /// 打开Friend Scene
    /// </summary>
    public static void OpenNextFriend()
    {
        WJUtils.HideAds();
        // Cycles a stored index through 1 to 6. Starting from the default 0, the first call opens
        // scene 1; after 6 it wraps back to 1. The stored value must be an int for the cast to
        // succeed.
        int nextFriendSceneIndex = (int)Singleton<UserData>.Instance.GetValue("FriendSceneIndex", 0);
        nextFriendSceneIndex++;
        if (nextFriendSceneIndex > 6)
        {
            nextFriendSceneIndex = 1;
        }
        Singleton<UserData>.Instance.SetValue("FriendSceneIndex", nextFriendSceneIndex);
        LoadingScene.GotoScene("FriendScene " + nextFriendSceneIndex);

        WJUtils.UmengEvent("friendLook");
    }

    #region // 通关 GameInfo

    /// <summary>
    /// Adds points to each colon-separated achievement of the GameInfo entry; -1 means use the
    /// entry's own AchievementPoint. For example, Achievement "X:Y" called with the default adds
    /// AchievementPoint to both X and Y.
    /// </summary>
    public static void TakeGameAchievement(string gameInfoTemKey, int achievementPoint = -1)
    {
        GameInfoTemplate gameInfoTemp = GameInfoTemplate.Tem(gameInfoTemKey);
        if (gameInfoTemp != null && !string.IsNullOrEmpty(gameInfoTemp.Achievement))
        {
            string[] achievements = gameInfoTemp.Achievement.Split(':');
            foreach (string achievement in achievements)
            {
                DataManager.DataCenter.Achievement.AddAchievementValue(achievement, achievementPoint == -1 ? gameInfoTemp.AchievementPoint : achievementPoint);
            }
        }

    }

    /// <summary>
    /// The popup task key is the animal name followed by the entry's PopupTask; isCompletedTask
    /// chooses between completing and cancelling it.
    /// </summary>
    public static void TakeGameCompletePopupTask(PageNumber gameNumber, string animalName, bool isCompletedTask = true)
    {
        GameInfoTemplate gameInfoTemp = GameInfoTemplate.Tem(gameNumber.ToString());
        
        if (gameInfoTemp == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(gameInfoTemp.PopupTask))
        {
            if (isCompletedTask)
            {
                DataManager.DataCenter.Task.CompletePopupTask(animalName + gameInfoTemp.PopupTask);
            }
            else
            {
                DataManager.DataCenter.Task.CancelPopupTask(animalName + gameInfoTemp.PopupTask);
            }
        }
    }

    /// <summary>
    /// Applies rewards in this order: coins, goods, score, achievements, play-time stamp, popup
    /// task, then task progress. Each step is skipped when its field is zero or empty, and nothing
    /// happens for an unknown game number.
    /// </summary>
    public static void TakeGameRewards(PageNumber gameNumber, Vector3 rewardsPosWorld, string animalName)
    {

        GameInfoTemplate gameInfoTemp = GameInfoTemplate.Tem(gameNumber.ToString());

        if (gameInfoTemp == null)
        {
            return;
        }

        if (gameInfoTemp.Coins > 0)
        {
            DataManager.DataCenter.Coins.AddCoins(gameInfoTemp.Coins, rewardsPosWorld, true, true, true);
        }

        if (!string.IsNullOrEmpty(gameInfoTemp.GoodsId))
        {
            DataManager.DataCenter.Repertory.AddGoods(gameInfoTemp.GoodsId, gameInfoTemp.GoodsCount, rewardsPosWorld, 0f);
        }

        if (gameInfoTemp.Score > 0)
        {
            DataManager.DataCenter.AddTotalScore(gameInfoTemp.Score);
        }

        // take AchievementPoint
        TakeGameAchievement(gameNumber.ToString());

        // log game play time
        if (!string.IsNullOrEmpty(gameInfoTemp.CDGame))
        {
            // The key is the animal name followed by CDGame, so the same game's last play time is
            // tracked separately for each animal.
            DataManager.DataCenter.SetGameLastPlayTime(animalName + gameInfoTemp.CDGame);
        }

        // take PopupTask
        TakeGameCompletePopupTask(gameNumber, animalName);

        // take Task
        if (!string.IsNullOrEmpty(gameInfoTemp.Task))
        {
            // Each completion adds exactly 1 to the task's value.
            DataManager.DataCenter.Task.AddTaskItemValue(gameInfoTemp.Task, 1);
        }
    }

    #endregion
    /// <summary>
    /// 获得Loading界面用的Android Atlas
    /// </summary>
    public static UIAtlas GetLoadingAndroidAtlas()
    {
        // Reuses an existing object with this name. Otherwise it instantiates the prefab from
        // Resources and names it so later calls find it instead of creating another.
        GameObject loadingAndroidGo = GameObject.Find("LoadingAtlasAndroid");
        if (!loadingAndroidGo)
        {
            loadingAndroidGo = Object.Instantiate(Resources.Load<GameObject>("UI/Common/Atlas/Loading_Android")) as GameObject;
            loadingAndroidGo.name = "LoadingAtlasAndroid";
        }
        return loadingAndroidGo.GetComponent<UIAtlas>();
    }

}

/*
 * Abstract MonoBehaviour base for scene controllers. On Awake it builds the shared UI: a back
 * button off the home scene, a popup menu only on the home scene, the snapshot screen with a
 * hidden watermark, coins, a storage panel and, off home, the victory effect. It also spawns
 * roaming animals, schedules the entry dub and music, shows the ad banner and checks the purchase
 * lock, each choice keyed off the subclass's GetPageNum. The static SceneParam and
 * SceneParamCallback carry values between scenes. A finished level chains CompleteGame,
 * OnDoGameCompleteEffect, OnTakeGameRewards, DoTakeGameRewards and OnGotoHomeScene through delayed
 * Invoke calls.
 */
using UnityEngine;
using System.Collections;

public abstract class PBase : MonoBehaviour
{
    /// <summary>
    /// DragObject added to the prefab's "button" child. On re-init the button's parent object is
    /// destroyed, not the button alone.
    /// </summary>
    protected DragObject mGoback;
    protected PopupMenu mPopupMenu;
    protected Snapshot mSnapshot;
    /// <summary>
    /// Created inactive, then handed to the WJUtils watermark calls during DoSnapshot.
    /// </summary>
    protected GameObject mSnapshotWaterMark;
    protected GameObject mCoins;
    protected GameObject mRepertory;
    /// <summary>
    /// The "winner" child of the instantiated EffectRoot. It stays null on the home scene, which
    /// makes OnDoGameCompleteEffect do nothing there.
    /// </summary>
    protected GameObject mCompleteEffect;
    /// <summary>
    /// Guide shown for the entry dub; replaced each time AutoPlayDubWhenEnterScene runs.
    /// </summary>
    protected GameGuide mGameGuide;

    /// <summary>
    /// Read as an animal name on P002 and as a land index on P007, and passed to the reward and
    /// popup-task calls.
    /// </summary>
    public static string SceneParam = string.Empty;			// 场景参数
    /// <summary>
    /// Compared with CowFeed, PigFeed and SheepFeed when the store closes unpurchased, and handed
    /// back to Home by OnGotoHomeScene.
    /// </summary>
    public static string SceneParamCallback = string.Empty;	// 返回场景的回掉参数

    /// <summary>
    /// Every branch in this class switches on this value; it is called again at each use rather
    /// than cached.
    /// </summary>
    protected abstract PageNumber GetPageNum();
    /// <summary>
    /// Awake is private, so subclasses extend setup by overriding SuperAwake; an override that
    /// skips the base call loses all the shared UI.
    /// </summary>
    private void Awake()
    {
        SuperAwake();
    }

    protected virtual void SuperAwake()
	{
	    CloseTheMultiTouch(); 				// 关闭游戏中的多点触摸
        AutoInitGobackButton();				// 初始化返回键
        AutoInitPopup();					// 初始化菜单
        AutoInitSnapShot();					// 初始化截图界面
        AutoInitSnapShotWatermark();			// 初始化截图水印界面
        AutoInitCoins();						// 初始化金币
        AutoInitRepertory();					// 初始化仓库
        AutoInitCompleteEffect();				// 初始化胜利动画
        AutoInitAnimalRoam();				// 初始化游走动物
        // Invoke with zero delay defers the dub and the music until after Awake has returned,
        // instead of running them inline.
        Invoke("AutoPlayDubWhenEnterScene", 0); // 自动播放当前界面配音
        Invoke("AutoPlayBackgroundMusicWhenEnterScene", 0);	// 自动播放当前界面背景音乐
        ShowAd();							// 展示广告条
        // Polled every second, starting one second in, so anchors and OnAdBannerVisibleChanged
        // follow banner visibility.
        InvokeRepeating("CheckAdTimer", 1, 1); // 定时检查广告条
        CheckLock();							// 使用道具解锁
	}

    protected void AutoPlayBackgroundMusicWhenEnterScene()
	{
        // Pages not listed in this switch start no new background track.
        switch (GetPageNum())
        {
            case PageNumber.HomeScene:
                {
                    var temp = SoundTemplate.Dic()["AllGame:1001"];
                    WJSound2D.PlayBackgroundMusic("Audio/" + temp.Name, temp.Volume);
                    break;
                }
            case PageNumber.P001:
            case PageNumber.P004:
            case PageNumber.P005:
                {
                    var temp = SoundTemplate.Dic()["AllGame:1003"];
                    WJSound2D.PlayBackgroundMusic("Audio/" + temp.Name, temp.Volume);
                    break;
                }
            case PageNumber.P002:
            case PageNumber.P007:
                {
                    var temp = SoundTemplate.Dic()["AllGame:1004"];
                    WJSound2D.PlayBackgroundMusic("Audio/" + temp.Name, temp.Volume);
                    break;
                }
            case PageNumber.P006:
            case PageNumber.P009:
            case PageNumber.P010:
                {
                    var temp = SoundTemplate.Dic()["AllGame:1002"];
                    WJSound2D.PlayBackgroundMusic("Audio/" + temp.Name, temp.Volume);
                    break;
                }
        }
	}

    protected void AutoPlayDubWhenEnterScene()
    {
        // Any previous guide is destroyed first, so running this again never leaves two guides.
        if (mGameGuide != null)
        {
            Destroy(mGameGuide.gameObject);
        }
        // Template looked up by page name, e.g. "P002"; a null result means the page has no dub,
        // and no guide is created.
        var temp = GameDubTemplate.Tem(GetPageNum().ToString());
        if (temp != null)
        {
            mGameGuide = GameGuide.InitAndShow();
            mGameGuide.LaunchBackgroundTouchEvent();
            // A background touch and the DelayHide timer both end in OnTouchGuideBackground, which
            // cancels the pending timer.
            mGameGuide.OnTouchBackground += OnTouchGuideBackground;
            mGameGuide.Talk(0, temp.Text, temp.SoundKey);
            Invoke("OnTouchGuideBackground", temp.DelayHide);
        }
    }

    protected void ShowAd()
	{
        // There is no top banner on the home scene or on P006; the anchor check still runs for
        // every page.
        if (GetPageNum() != PageNumber.HomeScene && GetPageNum() != PageNumber.P006)
        {
            Common.ShowAds(Common.AdsPosition.Top);
        }
        CheckAdTimer();
	}

    protected void CheckAdTimer()
	{
        // Names of UI objects whose offsets are shifted for the banner: the bottom corners on the
        // home scene, and elsewhere the back button and the top-right anchor that holds the coins.
        string[] anchors;
        if (GetPageNum() == PageNumber.HomeScene)
        {
            anchors = new[] { "Screen_BottomLeft", "Screen_BottomRight" };
        }
        else
        {
            anchors = new[] { "Goback", "Screen_TopRight" };
	    }

        Common.SetUIAnchorOffsetByAds(anchors);
        // Subclasses receive the current visibility every second, whether or not it changed.
        OnAdBannerVisibleChanged(Common.IsAdsReallyVisible());
	}

    protected void CheckLock()
	{
        var pageNum = GetPageNum();
        // Locked pages are P002 only when SceneParam is Cow, plus P005, P006 and P010, and only
        // while no in-app purchase exists.
        if ((pageNum == PageNumber.P002 && SceneParam == "Cow")
                || pageNum == PageNumber.P005 || pageNum == PageNumber.P006 || pageNum == PageNumber.P010)
        {
            if (!Common.IsInAppPurchasedAny())
            {
                var lockedMask = NGUITools.AddChild(GameObject.Find("UI Root"),
                    Resources.Load("UI/Common/Prefabs/LockedMask") as GameObject);
                // AutoOpenStoreDialog later removes the mask by the path "UI Root/LockedMask", so
                // this name must stay.
                lockedMask.name = "LockedMask";
                lockedMask.GetComponent<WJNGUIEventDelegate>().EventTarget = gameObject;

                // The store opens two seconds after the mask appears.
                Invoke("AutoOpenStoreDialog", 2f);
            }
        }
	}

    // 自动初始化游走动物
    protected void AutoInitAnimalRoam()
    {
        // P002 spawns the animal named in SceneParam, falling back to Pig when it is empty. P007
        // picks Pig, Cow or Sheep at random, because the int Random.Range(0, 3) returns 0 to 2.
        switch (GetPageNum())
        {
            case PageNumber.P002:
                {
                    if (SceneParam != string.Empty)
                    {
                        RoamAnimal.Generate(SceneParam, GetPageNum().ToString());
                    }
                    else
                    {
                        RoamAnimal.Generate("Pig", GetPageNum().ToString());
                    }
                    break;
                }
            case PageNumber.P007:
                {
                    var animals = new[] { "Pig", "Cow", "Sheep" };
                    RoamAnimal.Generate(animals[Random.Range(0, 3)], GetPageNum().ToString());
                    break;
                }
        }
    }

    // 初始化返回按钮
    protected void AutoInitGobackButton()
    {
        // The home scene has no back button. Elsewhere, the previous one is destroyed before the
        // new prefab is added.
        if (GetPageNum() != PageNumber.HomeScene)
        {
            if (mGoback != null)
                Destroy(mGoback.transform.parent.gameObject);

            var prefab = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/Common/Prefabs/Goback") as GameObject);
            prefab.name = "Goback";
            // Tap feedback is a 0.2 scale pulse with EaseOutBack and no move or rotation; dragging
            // is turned off, so it behaves as a plain button.
            mGoback = WJUtils.FindGameObjectByName(prefab, "button").AddComponent<DragObject>();
            mGoback.TouchEffectEaseType = Holoville.HOTween.EaseType.EaseOutBack;
            mGoback.TouchEffectPositionBy = Vector3.zero;
            mGoback.TouchEffectRotationBy = Vector3.zero;
            mGoback.TouchEffectScaleBy = new Vector3(0.2f, 0.2f, 0.2f);
            mGoback.CanDragMove = false;
            mGoback.OnClick += OnClickGoback;
        }
    }

    // 初始化菜单
    protected void AutoInitPopup()
    {
        if (GetPageNum() == PageNumber.HomeScene)
        {
            if (mPopupMenu != null)
                Destroy(mPopupMenu.gameObject);
            
            var prefab = NGUITools.AddChild(GameObject.Find("UI Root"), (Resources.Load("UI/Common/Prefabs/PopupMenu") as GameObject));
            prefab.name = "PopupMenu";
            mPopupMenu = prefab.GetComponent<PopupMenu>();
            // PopupMenu forwards each click to this object by SendMessage, using the method name
            // held in its ButtonClickTargetMethod.
            mPopupMenu.ButtonClickTarget = gameObject;
            if (GetPageNum() != PageNumber.HomeScene)
            {
                var uiPanel = prefab.AddComponent<UIPanel>();
                uiPanel.depth = 10;
            }
        }
    }

    // 弹出解锁界面
    protected void AutoOpenStoreDialog()
    {
        Store.ShowDialog(() =>
        {
            // The callback decides by purchase state: still unpurchased clears or takes the
            // pending task and sends the player Home; purchased only removes the lock mask.
            if (!Common.IsInAppPurchasedAny())
            {
                if (SceneParamCallback == "CowFeed"
                    || SceneParamCallback == "PigFeed"
                    || SceneParamCallback == "SheepFeed")
                {
                    // e.g. "CowFeed" becomes "CowP003", which is the key passed to
                    // CancelPopupTask.
                    DataManager.DataCenter.Task.CancelPopupTask(SceneParamCallback.Replace("Feed", "P003"));
                }
                else
                {
                    Common.TakeGameCompletePopupTask(GetPageNum(), SceneParam);
                }
                Common.OpenGame("Home");
            }
            else
            {
                Destroy(GameObject.Find("UI Root/LockedMask"));
            }
        });
	}

    // 初始化截图
    protected void AutoInitSnapShot()
    {
        // Each AutoInit method destroys what it created before, so calling it again replaces the
        // object instead of duplicating it.
        if (mSnapshot != null)
            Destroy(mSnapshot.gameObject);

        var path = "UI/Common/Prefabs/Snapshot";
        var prefab = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load(path) as GameObject);
        prefab.name = "Snapshot";
        mSnapshot = prefab.GetComponent<Snapshot>();
        mSnapshot.ButtonClickTarget = gameObject;
    }

    // 初始化截图水印
    protected void AutoInitSnapShotWatermark()
    {
        if (mSnapshotWaterMark != null)
            Destroy(mSnapshotWaterMark.gameObject);
        
        var path = "UI/Common/Prefabs/SnapshotWaterMark";
        mSnapshotWaterMark = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load(path) as GameObject);
        mSnapshotWaterMark.name = "SnapshotWaterMark";
        // Kept hidden until the snapshot flow uses it.
        mSnapshotWaterMark.SetActive(false);
    }

    // 初始化金币
    protected void AutoInitCoins()
    {
        if (mCoins != null)
            Destroy(mCoins);
        
        // The anchor is reused if an object with this name already exists under UI Root.
        var screenTopRight = FindAndCreateAnchor("Screen_TopRight", UIAnchor.Side.TopRight);
        mCoins = NGUITools.AddChild(screenTopRight, Resources.Load("UI/Common/Prefabs/Coins") as GameObject);
        // Offset inward from the top-right corner. This anchor is one that CheckAdTimer shifts for
        // the banner.
        mCoins.transform.localPosition = new Vector3(-101f, -42f, 1);
        if (GetPageNum() != PageNumber.HomeScene)
        {
            // Off the home scene the coins get their own UIPanel at depth 10.
            var uiPanel = mCoins.AddComponent<UIPanel>();
            uiPanel.depth = 10;
        }
    }

    // 初始化仓库
    protected void AutoInitRepertory()
    {
        if (mRepertory != null)
            Destroy(mRepertory);
        
        var screenLeft = FindAndCreateAnchor("Screen_Left", UIAnchor.Side.Left);
        mRepertory = NGUITools.AddChild(screenLeft, Resources.Load("UI/Common/Prefabs/Repertory") as GameObject);
        mRepertory.transform.localPosition = new Vector3(-96f, 65f, 0);
    }

    // 初始化通关胜利动画
    protected void AutoInitCompleteEffect()
    {
        if (GetPageNum() != PageNumber.HomeScene)
        {
            if (mCompleteEffect != null)
                Destroy(mCompleteEffect.transform.parent.gameObject);

            // Instantiated at the scene root, not under UI Root; only the "winner" child is kept,
            // and its parent is what gets destroyed on re-init.
            var effect = Instantiate(Resources.Load("Particles/GameCompleted/EffectRoot")) as GameObject;
            mCompleteEffect = WJUtils.FindGameObjectByName(effect, "winner");
        }
    }

    protected bool OnClickGoback(DragObject sender)
    {
        // The back button and the Escape key both reach the virtual OnGobackClick, so subclasses
        // override one path.
        OnGobackClick();
        return false;
    }

    protected void OnTouchGuideBackground()
    {
        StopDub();
        mGameGuide.Hide(0);
        // Cancelling the timer keeps a touch made before DelayHide from running this a second
        // time.
        CancelInvoke("OnTouchGuideBackground");
    }

	private void LateUpdate()
	{
        // Escape acts as back only once the game guide phase has reached sCompleted.
        if (Input.GetKeyDown(KeyCode.Escape) && DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sCompleted)
        {
            OnGobackClick();
        }
	}

    protected virtual void OnGobackClick()
	{
        var data = MessageTemplate.Tem("C006");

        // Shows the text of message C006 with Yes and No; only Yes opens Home.
        MessageBoxDialog.ShowMessageYesNo(data.Text, (result) =>
	    {
	        if (result == MessageBoxDialog.MessageBoxResult.Yes)
	        {
	            Common.OpenGame("Home");
	        }
	    });
	}

    protected virtual void OnPopupMenuClick(LBPopupMenu popupMenu)
    {
        // The clicked button is identified by UIButton.current's name. Home asks for the same
        // confirmation as the back button, and "but_pic" starts the snapshot coroutine.
        var btnName = UIButton.current.name;

        if (btnName == "but_home")
        {
            var data = MessageTemplate.Tem("C006");

            MessageBoxDialog.ShowMessageYesNo(data.Text, (result) =>
                {
                    if (result == MessageBoxDialog.MessageBoxResult.Yes)
                    {
                        Common.OpenGame("Home");
                    }
                });
        }
        else if (btnName == "but_pic")
        {
            StartCoroutine("DoSnapshot");
        }
    }

    private IEnumerator DoSnapshot()
    {
        OnSnapshotBefore();		// 截图之前要做一定的游戏表现清理

        // Waiting one frame lets the cleanup in OnSnapshotBefore, such as hiding ads, take effect
        // before the capture.
        yield return new WaitForSeconds(0);

        Texture2D texture = WJUtils.CaptureScreen(false);
        WJUtils.AppendWatermarkBegin(mSnapshotWaterMark);
        float olddepth = UICamera.mainCamera.depth;
        UICamera.mainCamera.depth = -10; // temporary Deactive mainCanmera
        // The watermark is composed across a half-second wait while the UI camera's depth is
        // lowered; the old depth is restored afterwards.
        yield return new WaitForSeconds(0.5f);
        texture = WJUtils.AppendWatermark(mSnapshotWaterMark);
        UICamera.mainCamera.depth = olddepth;// reset mainCanmera
        LBSnapshot.Current.ShowSnapshot(texture);
        OnSnapshotAfter();
        WJUtils.UmengEvent("useCamera");
    }

    protected virtual void OnSnapshotButtonClick()
    {
        var btnName = UIButton.current.name;

        // Only the close button is handled here. It restores the scene through OnSnapshotClose.
        if (btnName == "ButtonClose")
        {
            OnSnapshotClose();//截图返回之后要做一定的游戏表现恢复
            Common.ShowChartBoost(true);
        }
    }

    protected virtual void OnGotoHomeScene()
    {
        OnNotifyGameCompleted();	// 父类自动通知已经通关了

        switch (GetPageNum())//子类各自处理特殊逻辑
        {
            case PageNumber.P002:
                break;
            case PageNumber.P007:// 翻地种植。重置成为枯萎的植物
                {
                    // On P007, SceneParam holds the land index, and int.Parse throws if it is not
                    // numeric. The land is reset to None and its clean time is stamped with local
                    // time.
                    var landIndex = int.Parse(SceneParam);
                    DataManager.DataCenter.LandPlant(landIndex).LandStatus = DataCenter.LandStatus.None;
                    DataManager.DataCenter.LandPlant(landIndex).LandDirtyCleanTime = System.DateTime.Now;
                    break;
                }
        }

        // Home receives the finished page's name and the callback parameter.
        Common.OpenGame("Home", GetPageNum().ToString(), SceneParamCallback);
    }

    // 派生类如果不热意重载通关后的领奖,可以重载本方法
    protected virtual void DoTakeGameRewards(Vector3 rewardsPosWorld)
    {
        // Rewards start from the given world point; the move Home follows two seconds later.
        Common.TakeGameRewards(GetPageNum(), rewardsPosWorld, SceneParam);
        Invoke("OnGotoHomeScene", 2.0f);
    }

    // 游戏中场景通关后，领奖
    protected void OnTakeGameRewards()
    {
        WJUtils.UmengEvent("playGame", GetPageNum().ToString());

        // Screen centre at distance 1 from the main camera. For example, 1024x768 gives (512, 384,
        // 1); integer division drops the half pixel on odd sizes.
        Vector3 rewardsPosWorld = Camera.main.ScreenToWorldPoint(
            new Vector3(Screen.width / 2, Screen.height / 2, 1.0f));
        DoTakeGameRewards(rewardsPosWorld);
    }

    // 游戏中场景通关效果
    protected void OnDoGameCompleteEffect()
    {
        // Only scenes that built the effect continue. From here, rewards come 2.5 s later and Home
        // 2 s after that, so CompleteGame(1f) reaches Home about 5.5 s after the call.
        if (mCompleteEffect != null)
        {
            mCompleteEffect.SetActive(true);
            Common.PlaySoundEffect("P001:1013");
            Invoke("OnTakeGameRewards", 2.5f);
        }
    }

    // 按钮：使用道具解锁
    public void OnButtonLockClick()
    {
        AutoOpenStoreDialog();
    }

    // 命令截图按钮：进行截图
    protected virtual void OnSnapshotBefore()
    {
        // The default cleanup only hides ads; overrides that add more should keep the base call.
        WJUtils.HideAds();
    }

    // 命令截图按钮：进行截图之后。因为要隐藏所有Widget，回到场景游戏之前要恢复Prefab
    protected virtual void OnSnapshotAfter()
    {
    }

    // 命令截图按钮：截图界面关闭之后
    protected virtual void OnSnapshotClose()
    {
        // Puts the banner back where it last was.
        Common.ShowAdsLastPos();
    }

    // 通知已经通关了
    protected virtual void OnNotifyGameCompleted()
    {
        // The key is "Is" + page + "Runned", e.g. "IsP002Runned", which is set to true.
        Singleton<UserData>.Instance.SetValue("Is" + GetPageNum().ToString() + "Runned", true);
    }

    protected virtual void OnAdBannerVisibleChanged(bool bVisible)
    {
    }

    protected void OpenTheMultiTouch()
    {
        // Applies only to the UICameras that exist at the moment of the call.
        var uiCameras = FindObjectsOfType<UICamera>();
        for (var i = 0; i < uiCameras.Length; ++i)
        {
            uiCameras[i].allowMultiTouch = true;
        }
    }

    protected void CloseTheMultiTouch()
    {
        var uiCameras = FindObjectsOfType<UICamera>();
        for (var i = 0; i < uiCameras.Length; ++i)
        {
            uiCameras[i].allowMultiTouch = false;
        }
    }

    protected void StopDub()
    {
        var temp = GameDubTemplate.Tem(GetPageNum().ToString());
        if (temp != null)
        {
            Common.StopSoundEffect(temp.SoundKey);
        }
    }

    /// <summary>
    /// Finds the object by name under UI Root, or creates an empty child at unit scale. A UIAnchor
    /// is added only when none is present, so an existing anchor keeps its own side.
    /// </summary>
    protected GameObject FindAndCreateAnchor(string name, UIAnchor.Side side)
    {
        var uiRoot = GameObject.Find("UI Root");
        var anchor = WJUtils.FindGameObjectByName(uiRoot, name);
        if (anchor == null)
        {
            anchor = new GameObject();
            anchor.name = name;
            anchor.transform.parent = uiRoot.transform;
            anchor.transform.localScale = Vector3.one;
        }
        if (anchor.GetComponent<UIAnchor>() == null)
        {
            anchor.AddComponent<UIAnchor>().side = side;
        }

        return anchor;
    }

    protected void CompleteGame(float delay)
    {
        // P001, P004 and P005 play an extra sound first; the effect follows after the delay on
        // every page.
        switch (GetPageNum())
        {
            case PageNumber.P001:
            case PageNumber.P004:
            case PageNumber.P005:
                Common.PlaySoundEffect("P001:1020");
                break;
	    }
	    Invoke("OnDoGameCompleteEffect", delay);
	}

    protected void CompleteGame()
    {
        // Zero-delay form: the effect runs on a following frame through Invoke.
        CompleteGame(0f);
	}
}

/*
 * Sets up the home farm scene when it starts. Existing scene objects are found by path, their
 * saved positions are restored, and they get building, animal-pen, field or tree behaviours plus
 * editing support. Stored decorations are then spawned in small batches by a repeating timer
 * rather than in one frame. When the scene parameter is "ApplicationStart", a welcome screen is
 * shown with the rest of the UI hidden and camera input off; otherwise the saved camera position
 * is restored and guide steps resume. Touch and click handlers close toolbars, menus, edit
 * sessions and stores that belong to anything other than the touched object, and the guide phase
 * stored in the data center picks the next tutorial step.
 */
using Holoville.HOTween;
using Holoville.HOTween.Path;
using Holoville.HOTween.Plugins;
using UnityEngine;
using System.Collections.Generic;

public class HomeScene : PBase
{
	#region #define consts

	/// <summary>
	/// Vertical toolbar offset in dp, given to every Decorate that InitBuild attaches.
	/// </summary>
	private const float BUILD_TOOLBAR_PADDING_DP_Y = 20.0f;

	#endregion

	public DecorateStore DecorateStoreInstance;
	public FenceStore FenceStoreInstance;
	public MovingPlane BuildMovingPlaneInstance;

	/// <summary>
	/// Starts at -1 because CreateDecorateTimer increments before reading, so the first tick reads
	/// entry 0.
	/// </summary>
	private int m_decorateIndex = -1;
	private List<DataCenter.DecorateInfo> m_decorateList;
	/// <summary>
	/// Number of decorations each timer tick creates; recomputed in Start from the list size.
	/// </summary>
	private int m_decorateCountOneTime = 1;
	/// <summary>
	/// Kept so a repeated water wheel click can kill the running speed sequence before starting a
	/// new one.
	/// </summary>
	private Sequence m_waterWheelSeq;

	#region MonoBehaviour

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other code sees null once this scene object is
	/// gone.
	/// </summary>
	public static HomeScene Current = null;
	
	void Awake()
	{
		Current = this;

		SuperAwake();
		// Clears the static edit target so OnScreenClick never ends an edit session on a Decorate
		// left over from before this scene loaded.
		Decorate.EditingInstance = null;
	}

	void OnDestroy()
	{
		Current = null;
	}

	void Start()
	{
		//相機跟隨處理
		Transform tfLBLibraryUnity = GameObject.Find("_LBLibraryUnity_").transform;
		WJMoveZoomScreen.Current.FollowMe(tfLBLibraryUnity, 0.8f);
		
		//建造物初始化
		GameObject goHome = GameObject.Find(BuildTemplate.Tem("Home").GameObjectPath);
		// The house gets HomeHouse without going through InitBuild, so it keeps its scene position
		// and gets no Decorate.
		goHome.AddComponent<HomeHouse>();
		
		// InitBuild restores the saved x/z position and makes the object movable before the
		// building behaviour is added.
		GameObject goRepertory = InitBuild(BuildTemplate.Tem("Repertory").GameObjectPath);
		goRepertory.AddComponent<Build>();
		
		GameObject goBread = InitBuild(BuildTemplate.Tem("Bread").GameObjectPath);
		goBread.AddComponent<Build>();
		// AddListenPopupTaskName returns the popup, which is why the pen lines below can chain
		// several task names.
		goBread.AddComponent<TaskPopup>().AddListenPopupTaskName("P009");
		
		GameObject goMachine = InitBuild(BuildTemplate.Tem("Machine").GameObjectPath);
		goMachine.AddComponent<Build>();
		goMachine.AddComponent<TaskPopup>().AddListenPopupTaskName("P006");
		
		GameObject goForage = InitBuild(BuildTemplate.Tem("Forage").GameObjectPath);
		goForage.AddComponent<Build>();
		goForage.AddComponent<TaskPopup>().AddListenPopupTaskName("P010");
		
		GameObject goLight = InitBuild(BuildTemplate.Tem("Light").GameObjectPath);
		goLight.AddComponent<Build>();
		
		GameObject goDogHouse = InitBuild(BuildTemplate.Tem("DogHouse").GameObjectPath);
		goDogHouse.AddComponent<Build>();
		
		GameObject goPig = InitBuild("Art/scene_land/animal/an_pigpen");
		RailingAnimal pig = goPig.AddComponent<RailingPig>();
		goPig.AddComponent<TaskPopup>().AddListenPopupTaskName("PigP001").AddListenPopupTaskName("PigP002").AddListenPopupTaskName("PigP003");
		// Opened with parameter P010 and callback PigFeed, the pig is fed at once; the cow and
		// sheep checks below work the same way with their own callback names.
		if (HomeScene.SceneParam == "P010" && HomeScene.SceneParamCallback == "PigFeed")
			pig.FeedAnimal();
		
		GameObject goCow = InitBuild("Art/scene_land/animal/an_cowpen");
		RailingAnimal cow = goCow.AddComponent<RailingCow>();
		goCow.AddComponent<TaskPopup>().AddListenPopupTaskName("CowP005").AddListenPopupTaskName("CowP002").AddListenPopupTaskName("CowP003");
		if (HomeScene.SceneParam == "P010" && HomeScene.SceneParamCallback == "CowFeed")
			cow.FeedAnimal();
		
		GameObject goSheep = InitBuild("Art/scene_land/animal/an_sheeppen");
		RailingAnimal sheep = goSheep.AddComponent<RailingSheep>();
		goSheep.AddComponent<TaskPopup>().AddListenPopupTaskName("SheepP004").AddListenPopupTaskName("SheepP002").AddListenPopupTaskName("SheepP003");
		if (HomeScene.SceneParam == "P010" && HomeScene.SceneParamCallback == "SheepFeed")
			sheep.FeedAnimal();
		
		GameObject goLand1 = InitBuild("Art/scene_land/sc_field/sc_field_01");
		// The four fields are numbered 1 to 4 in scene order.
		goLand1.AddComponent<RailingPlantLand>().LandNo = 1;
		
		GameObject goLand2 = InitBuild("Art/scene_land/sc_field/sc_field_02");
		goLand2.AddComponent<RailingPlantLand>().LandNo = 2;
		
		GameObject goLand3 = InitBuild("Art/scene_land/sc_field/sc_field_03");
		goLand3.AddComponent<RailingPlantLand>().LandNo = 3;
		
		GameObject goLand4 = InitBuild("Art/scene_land/sc_field/sc_field_04");
		goLand4.AddComponent<RailingPlantLand>().LandNo = 4;
		
		Transform tfTrees = GameObject.Find("Art/scene_land/cut the tree").transform;
		// Every direct child of the tree group gets its own Tree behaviour.
		foreach (Transform tfTree in tfTrees)
		{
			tfTree.gameObject.AddComponent<Tree>();
		}
		
		m_decorateList = DataManager.DataCenter.Decorate.GetAllDecorate();
		m_decorateIndex = -1;
		// Spreads creation over about 15 ticks: 40 decorations give ceil(40 / 15) = ceil(2.67) = 3
		// per tick; an empty list gives 0, raised to 1 below so the first tick runs and cancels
		// the timer.
		m_decorateCountOneTime = Mathf.CeilToInt(m_decorateList.Count / 3.0f / 5.0f);
		if (m_decorateCountOneTime < 1)
			m_decorateCountOneTime = 1;
		// First tick after 0.5 s, then every 0.1 s until CreateDecorateTimer cancels itself.
		InvokeRepeating("CreateDecorateTimer", 0.5f, 0.1f);
		
		StartButterFly();
		StartFish();
		
		if (HomeScene.SceneParam == "ApplicationStart")
		{
			HideOtherUI();
			
			ShowWelcomeUI();
		}
		else
		{
			Vector3 v = Vector3.zero;
			// HomeScene sits on the camera object (MoveCameraIn tweens its own camera), so this
			// reads the position OnDisable saved; with nothing saved the camera stays put.
			if (DataManager.DataCenter.ReadTransformPosition(gameObject, ref v))
				WJMoveZoomScreen.Current.SetCameraPosition(v);

			StartGameGuide2();
			StartGameGuide3();
			
			Common.ShowAds(Common.AdsPosition.Bottom);
			Common.ShowChartBoost(false, false);
		}
	}
	
	void LateUpdate()
	{
		//back to title page
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			WJUtils.CallAction_Void(16, string.Empty);
		}

	}
	
	public static void StartButterFly()
	{
		Transform tfButterflys = GameObject.Find("Art/scene_land/sc_obj/butterfly").transform;
		foreach (Transform tfButterfly in tfButterflys)
		{
			// Each butterfly follows its own HOPath in 5 s, facing along the path; loops = -1
			// repeats forever.
			HOTween.To(tfButterfly, 5.0f, "position", tfButterfly.GetComponent<HOPath>().MakePlugVector3Path().OrientToPath()).loops = -1;
		}
	}
	
	public static void StartFish()
	{
		Transform tfFishs = GameObject.Find("Art/scene_land/sc_obj/fish").transform;
		foreach (Transform tfFish in tfFishs)
		{
			// A random 5 to 10 s lap per fish keeps them out of step; rotation is locked on X and
			// Z so they only turn around the vertical axis.
			HOTween.To(
				tfFish, 
				Random.Range(5.0f, 10.0f),
				"position", 
				tfFish.GetComponent<HOPath>()
				.MakePlugVector3Path()
				.OrientToPath(0.0f, Axis.X | Axis.Z)
				).loops = -1;
		}
	}

	#endregion

	#region Decorate

	/// <summary>
	/// Each call creates up to m_decorateCountOneTime decorations from the shared index and cancels
	/// the repeat once the index passes the end of the list.
	/// </summary>
	void CreateDecorateTimer()
	{
		for (int i = 0; i < m_decorateCountOneTime; i++)
		{
			m_decorateIndex++;
			
			if (m_decorateIndex >= m_decorateList.Count)
			{
				CancelInvoke("CreateDecorateTimer");
				return;
			}

			var item = m_decorateList[m_decorateIndex];
			// An entry without a prefab still uses up one slot of this tick's batch.
			if (string.IsNullOrEmpty(item.prefab))
				continue;
			
			GameObject go = DecorateStoreInstance.CreateDecorate3D(item.prefab, item.id);
			Vector3 v = item.position;
			// Keeps the height the created object already has and takes only x and z from the
			// saved data.
			v.y = go.transform.position.y;
			go.transform.position = v;
			go.transform.localRotation = Quaternion.Euler(item.rotation);
		}
	}

	#endregion

	#region Build

	/// <summary>
	/// Finds the object by path, applies its saved transform but keeps the original height, then
	/// attaches a Decorate marked as a build so it can be moved on the shared plane; the caller
	/// adds the specific behaviour to the returned object.
	/// </summary>
	GameObject InitBuild(string path)
	{
		GameObject go = GameObject.Find(path);
		//讀取座標
		Transform tf = go.transform;
		// Height captured before ReadTransform so saved data can only move the object in x and z.
		Vector3 oldY = tf.position;
		DataManager.DataCenter.ReadTransform(go);
		Vector3 readV = tf.position;
		readV.y = oldY.y;
		tf.position = readV;
		
		//設定為編輯屬性
		Decorate decorateScript = go.AddComponent<Decorate>();
		decorateScript.IsBuild = true;
		decorateScript.ToolbarPaddingDpY = BUILD_TOOLBAR_PADDING_DP_Y;
		decorateScript.MovingPlaneInstance = BuildMovingPlaneInstance;
		
		return go;
	}

	#endregion
	
	#region Scene Behaviour
	void OnDisable()
	{
		// Saves this object's transform whenever it is disabled, which Start reads back on the
		// next load.
		DataManager.DataCenter.SaveTransform(this.gameObject);
	}

	void OnScreenTouchBegin()
	{
		// With no current touch delegate the name is null, so every check below closes its
		// toolbar.
		string touchedGameObjectName = WJTouchEventDelegate.Current ?
			WJTouchEventDelegate.Current.name : null;
		
		//檢查LBPopupMenu
		if (LBPopupMenu.Current)
			LBPopupMenu.Current.CloseMenu();
		
		//檢查RailingBase
		if (RailingBase.ShowingToolbarInstance
			&& RailingBase.ShowingToolbarInstance.name != touchedGameObjectName)
		{
			RailingBase.ShowingToolbarInstance.HideToolbar();
		}
		
		//檢查Tree
		if (Tree.ShowingToolbarInstance
			&& Tree.ShowingToolbarInstance.name != touchedGameObjectName)
		{
			Tree.ShowingToolbarInstance.HideToolbar();
		}
		
		//檢查Build
		if (Build.ShowingToolbarBuild
			&& Build.ShowingToolbarBuild.name != touchedGameObjectName)
		{
			Build.ShowingToolbarBuild.HideToolbar();
		}
		
		//HomeHouse
		if (HomeHouse.Current
			&& HomeHouse.Current.name != touchedGameObjectName)
		{
			HomeHouse.Current.HideToolbar();
		}
	}

	/// <summary>
	/// 隱藏所有工具列
	/// </summary>
	public void HideAllToolbar()
	{
		// Together the two handlers close toolbars and the popup menu, end any edit session and
		// hide both stores.
		OnScreenTouchBegin();
		OnScreenClick();
	}
	
	void OnScreenClick()
	{
		//如果點擊到非正在編輯的Decorate，結束上一個的編輯
		string touchedGameObjectName = WJTouchEventDelegate.Current ?
				WJTouchEventDelegate.Current.name : null;
		if (Decorate.EditingInstance
			&& Decorate.EditingInstance.name != touchedGameObjectName)
		{
			Decorate.EditingInstance.ExitEditMode();
		}

		if (DecorateStoreInstance)
			DecorateStoreInstance.Hide();
		
		if (FenceStoreInstance)
			FenceStoreInstance.Hide();
	}

	#endregion

	#region UI Behaviour

	void OnButtonClick()
	{
		string btnName = WJNGUIEventDelegate.Current.name;
		
		if (btnName == "ButtonDecorate")
		{
			Common.PlaySoundEffectOneShot("Home:1008");
			
			// Deferred with Invoke because HideAllToolbar below calls DecorateStoreInstance.Hide;
			// toggling first would close the store again straight away.
			if (!DecorateStoreInstance.IsShowing)
				Invoke("OnDecorateStoreButtonClick", 0.0f);
			
			HideAllToolbar();
		}
		else if (btnName == "ButtonAchievement") {
			HideAllToolbar();
			AchievementDialog.ShowDialog();
		}
	}
	
	void OnDecorateStoreButtonClick()
	{
		Common.PlaySoundEffectOneShot("Home:1008");

		DecorateStoreInstance.ToggleShow();
		// Opening the store while the guide waits at sBeginDecorate finishes the guide and hides
		// its prompt.
		if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sBeginDecorate) {
			DataManager.DataCenter.GameGuide.Phase = DataCenter.GameGuidePhase.sCompleted;
			if(GameGuide.Current != null)
				GameGuide.Current.Hide(0.0f);
		}
	}

	void HideOtherUI()
	{
		// Deactivates the seven HUD panels while the welcome screen is up; ShowOtherUI fades the
		// same panels back in.
		Transform tfUI = GameObject.Find("UI Root").transform;
		tfUI.Find("Screen_BottomLeft").gameObject.SetActive(false);
		tfUI.Find("Screen_BottomRight").gameObject.SetActive(false);
		tfUI.Find("Screen_TopRight").gameObject.SetActive(false);
		tfUI.Find("Screen_Center").gameObject.SetActive(false);
		tfUI.Find("Screen_Left").gameObject.SetActive(false);
		tfUI.Find("Screen_Top").gameObject.SetActive(false);
		tfUI.Find("PopupMenu").gameObject.SetActive(false);
	}

	void ShowOtherUI()
	{
		Transform tfUI = GameObject.Find("UI Root").transform;
		WJNGUITools.FadeInChildren(tfUI.Find("Screen_BottomLeft").gameObject, 0.5f);
		WJNGUITools.FadeInChildren(tfUI.Find("Screen_BottomRight").gameObject, 0.5f);
		WJNGUITools.FadeInChildren(tfUI.Find("Screen_TopRight").gameObject, 0.5f);
		WJNGUITools.FadeInChildren(tfUI.Find("Screen_Center").gameObject, 0.5f);
		WJNGUITools.FadeInChildren(tfUI.Find("Screen_Left").gameObject, 0.5f);
		WJNGUITools.FadeInChildren(tfUI.Find("Screen_Top").gameObject, 0.5f);
		WJNGUITools.FadeInChildren(tfUI.Find("PopupMenu").gameObject, 0.5f);
		WJMoveZoomScreen.Current.ZoomEnabled = true;
		WJMoveZoomScreen.Current.MoveEnabled = true;
		
		// Each starter returns unless the stored phase matches its own value, so only the one for
		// the current phase acts.
		StartGameGuide();
		StartGameGuide2();
		StartGameGuide3();
	}

	void ShowWelcomeUI()
	{
		GameObject uiRootGo = WJNGUITools.GetActiveUIRootGameObject();
		GameObject goWelcome = NGUITools.AddChild(uiRootGo, Resources.Load("UI/Home/Prefabs/Welcome") as GameObject);
		// Named so later lookups through "UI Root/Welcome" find it; its events are routed to this
		// object.
		goWelcome.name = "Welcome";
		goWelcome.GetComponent<WJNGUIEventDelegate> ().EventTarget = gameObject;
		
		//hide unnecessary
		if (Common.IsInAppPurchasedAny())
			goWelcome.transform.Find("BottomLeft/ButtonStore").gameObject.SetActive(false);
		// The store button is hidden once any in-app purchase exists; the game center button is
		// always hidden.
		goWelcome.transform.Find("BottomRight/ButtonGameCenter").gameObject.SetActive(false);
		
		//music
		RefreshWelcomeMusicButton(goWelcome);
		
		//play animation
		goWelcome.transform.Find("SpineLogo").GetComponent<SkeletonAnimation>().state.AddAnimation(0, "aniIdle02", true, 0);
		
		//hide zoom and move
		WJMoveZoomScreen.Current.ZoomEnabled = false;
		WJMoveZoomScreen.Current.MoveEnabled = false;
		
		// Shows the more-games button on the welcome screen; ButtonPlay hides it again.
		WJUtils.ShowMoreGameButton(X: -1, Y: -1, btnWidthDp: 74, btnHeightDp: 74, 
		                           storeId: "YOUR_STORE_ID", 
		                           storeAdUrl: "market://search?q=examplestudio&c=apps", 
		                           storeManual: '1');
	}
	
	public void OnWelcomeButtonClick()
	{
		// Buttons are told apart by the collider UICamera last hit, not by the event delegate.
		GameObject colliderGo = UICamera.lastHit.collider.gameObject;
		string btnName = colliderGo.name;
		if (btnName == "ButtonPlay")
		{
			WJUtils.HideMoreGameButton();
			
			//ready for hide
			colliderGo.collider.enabled = false;
			GameObject welcomeGo = GameObject.Find("UI Root/Welcome").gameObject;
			WJNGUITools.FadeOutChildren(welcomeGo, 0.5f);
			welcomeGo.transform.Find("SpineLight").gameObject.SetActive(false);
			welcomeGo.transform.Find("SpineLogo").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "aniIdle03", false);
			Invoke("OnHideWelcomeComplete", 0.5f);
		}
		else if (btnName == "ButtonStore")
		{
			// After the store dialog closes, purchase state is checked again and the store button
			// removed if still present.
			Store.ShowDialog(() => {
				if (Common.IsInAppPurchasedAny()) {
					//Remove Ads button
					GameObject storeButtonGo = GameObject.Find("UI Root/Welcome/BottomLeft/ButtonStore");
					if (storeButtonGo)
						storeButtonGo.SetActive(false);
				}
			});
		}
		else if (btnName == "ButtonInfo")
		{
			InfoDialog.ShowDialog();
		}
		else if (btnName == "ButtonMusic")
		{
			WJSound2D.Mute = ! WJSound2D.Mute;
			
			RefreshWelcomeMusicButton(GameObject.Find("UI Root/Welcome").gameObject);
		}
		else if (btnName == "ButtonGameCenter")
		{
			WJUtils.GameCenterShowLeaderBoard();
		}
		else if (btnName == "ButtonForParents")
		{
			WJUtils.ShowForParentDialog("YOUR_STORE_ID",
			                            "http://studio.example/for_parents.html");
		}
		else
		{
			// Unknown names return before the click sound, so only handled buttons play it.
			return;
		}
		
		Common.PlaySoundEffectOneShot("Home:1008");
	}

	void RefreshWelcomeMusicButton(GameObject welcomeGo)
	{
		Transform tfWelcome = welcomeGo.transform;
		UIButton btnMusic = tfWelcome.Find("BottomRight/ButtonMusic").GetComponent<UIButton>();
		UISprite spriteMusic = tfWelcome.Find("BottomRight/ButtonMusic/Background").GetComponent<UISprite>();
		// Sprite reflects the mute state; normalSprite is updated so the button keeps that icon
		// when idle.
		spriteMusic.spriteName = WJSound2D.Mute ? "but_mic_c" : "but_mic_o";
		spriteMusic.MakePixelPerfect();
		btnMusic.normalSprite = spriteMusic.spriteName;
	}

	void OnHideWelcomeComplete()
	{
		DestroyImmediate(GameObject.Find("UI Root/Welcome").gameObject);

		// Phase sStart means a new player, who gets the HUD and first guide at once; others get
		// the camera fly-in, which shows the HUD when it ends.
		if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sStart) //新用戶
		{
			ShowOtherUI();
		}
		else
		{
			MoveCameraIn();
		}
		
		// A finished guide plays a welcome-back line that hides itself after 5.5 s or on a
		// background tap, which also stops its sound; ads appear once it hides.
		if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sCompleted) {
			GameGuide.InitAndShow().Talk(0.0f, GameGuideTemplate.Tem(new object[]{"Home", "8"}).Text, GameGuideTemplate.Tem(new object[]{"Home", "8"}).SoundKey);
			GameGuide.Current.OnHided += OnGameGuideHided;
			GameGuide.Current.Hide(5.5f);
			GameGuide.Current.LaunchBackgroundTouchEvent(() => {
				GameGuide.Current.Hide(0.0f); 
				Common.StopSoundEffect(GameGuideTemplate.Tem(new object[]{"Home", "8"}).SoundKey);
			});
		}
	}

	void OnGameGuideHided()
	{
		Common.ShowAds(Common.AdsPosition.Bottom);
		
		// Unsubscribes itself so this handler runs once per subscription.
		GameGuide.Current.OnHided -= OnGameGuideHided;
	}

	void MoveCameraIn(bool bShowOtherUI = true)
	{
		//Camera move in
		PlugVector3Path plug = camera.GetComponent<HOPath>().MakePlugVector3Path();
		// Flies the camera along this object's HOPath in 1.5 s; drag bounds are refreshed on
		// completion because the camera has moved. GameGuideText2 passes false because the HUD is
		// already shown by then.
		HOTween.To(camera.transform, 1.5f, new TweenParms()
		           .Prop("position", plug)
		           .Ease(EaseType.EaseInOutSine)
		           .OnComplete( (te)=> {
			//調整拖曳範圍
			WJMoveZoomScreen.Current.RefreshEdgeBounds();
			if (bShowOtherUI)
				ShowOtherUI();
		}));
	}

	protected override PageNumber GetPageNum()
	{
		return PageNumber.HomeScene;
	}

	protected override void OnPopupMenuClick(LBPopupMenu popupMenu)
	{
		string btnName = UIButton.current.name;
		if (btnName == "but_home")
		{
			Common.PlaySoundEffectOneShot("Home:1008");
			// Reloads Home with ApplicationStart so the welcome screen appears again; other menu
			// buttons go to the base handler.
			Common.OpenGame(gameName: "Home", gameParam: "ApplicationStart", gameParamCallback: string.Empty);
		}
		else
		{
			base.OnPopupMenuClick(popupMenu);
		}
	}
	
	#endregion


	#region Adobe Behaviour


	/// <summary>
	/// 點擊好朋友區
	/// </summary>
	public void OnFriendsButtonClick()
	{
		Common.PlaySoundEffectOneShot("Home:1008");
		Common.OpenNextFriend();
	}

	/// <summary>
	/// 點到池塘魚躍出快樂水槽
	/// </summary>
	public void OnPoolPress(bool isDown)
	{
		if (isDown)
		{
			//重新定位魚
			GameObject goJumpFish = GameObject.Find("Art/scene_land/sc_obj/fish_jump/fish_model");
			// The fish and ripple keep their own heights and take only x and z from the touched
			// point.
			Vector3 newV = UICamera.lastHit.point;
			Vector3 oldV = goJumpFish.transform.position; //fixed y
			oldV.x = newV.x;
			oldV.z = newV.z;
			goJumpFish.transform.position = oldV;

			//播放動畫
			goJumpFish.animation.Play();

			Transform tfWater = GameObject.Find("Art/scene_land/sc_obj/fish_jump").transform.Find("sc_littlewave");
			Vector3 waterV = tfWater.position;
			waterV.x = newV.x;
			waterV.z = newV.z;
			tfWater.position = waterV;
			tfWater.gameObject.SetActive(true);

			Common.PlaySoundEffect3D(goJumpFish, "Home:1031");
		}
	}

	/// <summary>
	/// 點到左邊的水車開始轉動
	/// </summary>
	public void OnWaterWheelClick()
	{
		GameObject goWaterWheel = WJNGUIEventDelegate.Current.gameObject;
		AnimationState animState = goWaterWheel.animation["sc_waterwheel"];
		if (m_waterWheelSeq != null)
			m_waterWheelSeq.Kill();
		// Speed ramps to 3 in 0.2 s, holds at 3 for 3 s, then drops to 1 over 1 s; killing the
		// previous sequence keeps two clicks from tweening the same AnimationState at once.
		m_waterWheelSeq = new Sequence();
		m_waterWheelSeq.Append(HOTween.To(animState, 0.2f, "speed", 3.0f));
		m_waterWheelSeq.Append(HOTween.To(animState, 3.0f, "speed", 3.0f));
		m_waterWheelSeq.Append(HOTween.To(animState, 1.0f, "speed", 1.0f));
		m_waterWheelSeq.Play();
		goWaterWheel.audio.Play();
	}

	/// <summary>
	/// 點到左邊的河流
	/// </summary>
	public void OnLandRiverClick()
	{
		if (WJNGUIEventDelegate.Current.name == "sc_land_river_01")
		{
			// Only the first river piece reacts; the touch is raycast against a separate collider
			// and the splash spawns at the hit point.
			GameObject goRiver = GameObject.Find("Art/scene_land/river_touch/river_touch_collider");
			RaycastHit rayHit;
			bool hit = WJUtils.IsScreenPointHitGameObject(UICamera.currentTouch.pos, goRiver, out rayHit);
			if (hit)
			{
				GameObject goWaveParticle = WJUtils.InstantiatePrefab("Particles/touch_water/touch_water");
				goWaveParticle.transform.position = rayHit.point;
				Common.PlaySoundEffectOneShot("Home:1036");
			}
		}
	}
	#endregion

	#region GameGuide

	private void StartGameGuide() {
		if (DataManager.DataCenter.GameGuide.Phase != DataCenter.GameGuidePhase.sStart) {
			return;
		}

		GameGuide.InitAndShow().Talk(0.2f, GameGuideTemplate.Tem(new object[]{"Home", "1"}).Text, GameGuideTemplate.Tem(new object[]{"Home", "1"}).SoundKey);
		
		Invoke("GameGuideText2", 7.5f);
	}

	private void GameGuideText2() {
		// The fly-in leaves the HUD alone because ShowOtherUI already showed it before this step.
		MoveCameraIn(false);
		TaskCenter.Current.GameGuideDriveCarIn();
		GameGuide.InitAndShow().Talk(0, GameGuideTemplate.Tem(new object[]{"Home", "2"}).Text, GameGuideTemplate.Tem(new object[]{"Home", "2"}).SoundKey);
		
		Invoke("GameGuideText3", 5.5f);
	}

	private void GameGuideText3() {
		Vector3 pos = GameObject.Find("Art/scene_land/animal/an_pigpen").transform.position;
		WJMoveZoomScreen.Current.MoveScreenCenterTo(pos, 0.05f);
		GameGuide.InitAndShow().Talk(0, GameGuideTemplate.Tem(new object[]{"Home", "3"}).Text, GameGuideTemplate.Tem(new object[]{"Home", "3"}).SoundKey);
		pos = GameObject.Find("Art/scene_land/animal/an_pigpen").transform.position;
		// Highlights the pig pen with a 1.5 by 1.5 mask and a hand prompt after the camera centers
		// on it.
		GameGuide.Current.MaskMoveTo(pos, new Vector3(1.5f, 1.5f), 0.5f);
		GameGuide.Current.ShowHandClickPrompt(0.5f);
	}

	private void StartGameGuide2() {
		if (DataManager.DataCenter.GameGuide.Phase != DataCenter.GameGuidePhase.sBeginCarTask) {
			return;
		}

		Vector3[] paths = iTweenPath.GetPath("CarPath");
		// Centers the screen on the start waypoint of CarPath; moving the phase to sWaitCarTask
		// means this intro runs only once.
		WJMoveZoomScreen.Current.MoveScreenCenterTo(paths[(int)TaskCenter.CarPathIndex.sBegin], 0.05f);
		GameGuide.InitAndShow().Talk(2.0f, GameGuideTemplate.Tem(new object[]{"Home", "4"}).Text, GameGuideTemplate.Tem(new object[]{"Home", "4"}).SoundKey);
		DataManager.DataCenter.GameGuide.Phase = DataCenter.GameGuidePhase.sWaitCarTask;	
	}

	private void StartGameGuide3() {
		if (DataManager.DataCenter.GameGuide.Phase != DataCenter.GameGuidePhase.sBeginDecorate) {
			return;
		}

		Vector3 pos = GameObject.Find("UI Root/Screen_BottomLeft/ButtonDecorate").transform.position;
		// Masks and points at the decorate button; OnDecorateStoreButtonClick ends this phase.
		GameGuide.InitAndShow().MaskMoveToNgui(pos, new Vector3(0.7f, 0.7f), 0.7f);
		GameGuide.InitAndShow().ShowHandClickPrompt(0.75f);	
	}
	#endregion

}

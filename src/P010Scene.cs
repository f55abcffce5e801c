/*
 * Runs an animal-feed mini-game: the player picks a feed type in a dialog, or it arrives through
 * the scene parameter, then drags plants from a basket into a machine to meet a randomly chosen
 * recipe, then drags a handle to run the machine until a progress bar fills and rewards are paid.
 * m_gameStatus moves from None to WaitOpenDoor, WaitAddPlant, WaitMakeFeed and Completed, and the
 * door and hand handlers act only in their matching state. Scene objects report events through
 * delegate components that name these handlers by string. Vertical drag on the handle builds up in
 * m_dragDistance, and a repeating timer turns it into machine speed and progress, then clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

// [P010]动物饲料
public class P010Scene : PBase
{
	/// <summary>
	/// One plant in the chosen recipe; Count goes up by one per plant dropped into the door and is
	/// never allowed past NeedCount.
	/// </summary>
	private class FeedInfo
	{
		public string PlantName;
		public int NeedCount;
		public int Count;
	}
	
	/// <summary>
	/// The order matters: Start adds the integer value to 55 to pick the bag surface, and the name
	/// is passed to P010FeedTemplate.Lis.
	/// </summary>
	private enum FeedType
	{
		Pig,
		Cow,
		Sheep
	}
	
	/// <summary>
	/// Declared in the order the scene passes through them; nothing moves the state backwards.
	/// </summary>
	private enum GameStatus
	{
		None,
		WaitOpenDoor,
		WaitAddPlant,
		WaitMakeFeed,
		Completed
	}

	public UnityEngine.GameObject SelectFeedDialog;
	public GameObject FeedPanel;
	public UISlider SliderProgress;

	private FingerClickPromptObject m_promptDoorTipHand;
	private FingerVerticalPromptObjectYoYo m_promptDoorTipMoveHand;
	private ArrowsPromptObject m_promptDoorTipArrow;

	/// <summary>
	/// Holds at most three entries, and entry i drives the panel children numbered i+1.
	/// </summary>
	private List<FeedInfo>	m_feedInfoList = new List<FeedInfo>();
	private FeedType		m_selectedFeedType;
	
	private GameStatus	m_gameStatus;

	private GameObject	m_machine;
	private GameObject	m_bag;
	private GameObject	m_door;
	private ParticleEmitter m_machineEffect;

	private P010FeedTemplate	m_feedTemplate;
	/// <summary>
	/// Only y is used: the summed size of vertical handle drags since the last timer tick.
	/// </summary>
	private Vector2		m_dragDistance = Vector2.zero;
	

	
	/// <summary>
	/// The delegates store handler names as strings, so these must keep matching the methods below.
	/// </summary>
	protected override void SuperAwake() 
	{
		base.SuperAwake();

		m_gameStatus = GameStatus.None;

		m_machineEffect = GameObject.Find("make_feed").GetComponent<ParticleEmitter>();
		
		// 机器
		m_machine = GameObject.Find("Art/sc_machine_003");
		// 添加动画事件代理
		WJAnimationEventDelegate eventDelegate = m_machine.AddComponent<WJAnimationEventDelegate>();
		eventDelegate.EventTarget = this.gameObject;
		eventDelegate.OnAnyAnimationCompleteMethod = "OnMachineAnimationComplete";
		
		// 像素袋子
		m_bag = GameObject.Find("Art/sc_machine_003_bag");
		
		// 门
		m_door = GameObject.Find("Art/sc_machine_003/door");
		WJNGUIEventDelegate door_uiEventDelegate = m_door.AddComponent<WJNGUIEventDelegate>();
		door_uiEventDelegate.EventTarget = this.gameObject;
		door_uiEventDelegate.OnClickMethod = "OnDoorClick";

		// 手
		GameObject hand = GameObject.Find("Art/sc_machine_003/hand");
		WJNGUIEventDelegate hand_uiEventDelegate = hand.AddComponent<WJNGUIEventDelegate>();
		hand_uiEventDelegate.EventTarget = this.gameObject;
		hand_uiEventDelegate.OnDragMethod = "OnHandDrag";
		hand_uiEventDelegate.OnDragStartMethod = "OnHandDragStart";
		hand_uiEventDelegate.OnDragEndMethod = "OnHandDragEnd";
		
		// 篮筐
		InitBasket();
	}
	
	void Start () 
	{
		if (string.IsNullOrEmpty(SceneParam))
		{
			Invoke("ShowSelectFeedDialog", 0.5f);
		}
		else
		{
			// The match ignores case, and Enum.Parse throws if the parameter is not a FeedType
			// name.
			m_selectedFeedType = (FeedType)Enum.Parse(typeof(FeedType), SceneParam, true);
			// The bag's surface for the animal, as OnSelectFeedButtonClick turns it on: 55 pig,
			// 56 cow, 57 sheep.
			WJUtils.FindGameObjectByName(m_bag, "polySurface" + (55 + (int)m_selectedFeedType)).SetActive(true);
			InitAnimalFeed();
		}

		// Cleared so that a later scene load starts from the dialog again.
		PBase.SceneParam = string.Empty;
	}

	// 初始化篮筐
	void InitBasket()
	{
		Transform basketRoot = GameObject.Find("Art/sc_basket").transform;
		// Walks exactly three levels below sc_basket; only third-level objects named plant_ become
		// draggable, with the touch effects set to zero.
		foreach (Transform t1 in basketRoot)
		{
			foreach (Transform t2 in t1)
			{
				foreach (Transform t3 in t2)
				{
					if (t3.name.StartsWith("plant_"))
					{
						DragObject dragObject = t3.gameObject.AddComponent<DragObject>();
						dragObject.TouchEffectPositionBy = Vector3.zero;
						dragObject.TouchEffectRotationBy = Vector3.zero;
						dragObject.TouchEffectScaleBy = Vector3.zero;
						dragObject.OnTouchBegin += OnPlantTouchBegin;
						dragObject.OnTouchEnd += OnPlantTouchEnd;
						dragObject.OnMoving += OnPlantMoving;
						dragObject.OnMoveEnd += OnPlantMoveEnd;
					}
				}
			}
		}
	}

	// 初始化筐的饲料提示面板
	void InitAnimalFeed()
	{
		
		// The recipe for this round is picked at random from the templates for the chosen animal.
		List<P010FeedTemplate> feedList = P010FeedTemplate.Lis(m_selectedFeedType.ToString());
		m_feedTemplate = feedList[WJUtils.RandomInt(feedList.Count)];
		
		// Each name must be an int field of P010FeedTemplate, since the value is read by
		// reflection and unboxed to int. The order fixes the panel slots: with Corn 0, Carrot 2,
		// Wheat 3, Apple 1, Potato 4, Carrot takes slot 1, Wheat slot 2, Apple slot 3, and Potato
		// is left out.
		string[] plantNameArray = {"Corn","Carrot","Wheat","Apple","Potato"};
		Type type = typeof(P010FeedTemplate);
		foreach (string plantName in plantNameArray)
		{
			int count = (int)type.GetField(plantName).GetValue(m_feedTemplate);
			if (count != 0)
			{
				FeedInfo feedInfo = new FeedInfo();
				feedInfo.PlantName = plantName;
				feedInfo.NeedCount = count;
				feedInfo.Count = 0;
				m_feedInfoList.Add(feedInfo);

				string spriteName = P010FeedPlantTemplate.Tem(plantName).SpriteName;
				// The entry was just added, so Count is already the 1-based slot number.
				UISprite spriteObject = FeedPanel.transform.Find("SpritePlant" + m_feedInfoList.Count).GetComponent<UISprite>();
				spriteObject.spriteName = spriteName;
				spriteObject.MakePixelPerfect();
				
				UILabel labelCountObject = FeedPanel.transform.Find("LabelPlant" + m_feedInfoList.Count).GetComponent<UILabel>();
				labelCountObject.text = "0/" + count;

				if (m_feedInfoList.Count == 3)
				{
					break;
				}
			}
		}
		
		// Slides the panel in to x = 0; HideFeedPanel later sends it back to x = 300.
		Vector3 pos = FeedPanel.transform.localPosition;
		pos.x = 0;
		HOTween.To(FeedPanel.transform, 0.3f, "localPosition", pos);

		ShowDoorTipHand(true);

		m_gameStatus = GameStatus.WaitOpenDoor;
	}

	// 显示选择饲料面板
	void ShowSelectFeedDialog()
	{
		SelectFeedDialog.SetActive(true);

		Common.PlaySoundEffect("Home:1011");

		GameObject dialogObject = SelectFeedDialog.transform.Find("Content").gameObject;
		WJAction.ActionShowDialog(dialogObject, WJAction.DialogAnimationType.ScaleEaseBack, null);
	}

	// 关闭选择饲料面板
	void HideSelectFeedDialog()
	{
		GameObject dialogObject = SelectFeedDialog.transform.Find("Content").gameObject;
		// InitAnimalFeed runs only once the hide animation has finished, plus a 0.2 s delay.
		WJAction.ActionHideDialog(dialogObject, WJAction.DialogAnimationType.ScaleEaseBack, (GameObject go) => {
			SelectFeedDialog.SetActive(false);

			Invoke("InitAnimalFeed", 0.2f);
		});
	}

	/// <summary>
	/// The prompt object is made on first use and kept; the other two prompt methods follow the
	/// same pattern.
	/// </summary>
	void ShowDoorTipHand(bool visible)
	{
		if (m_promptDoorTipHand == null)
		{
			m_promptDoorTipHand = new FingerClickPromptObject();
		}
		
		if (visible)
		{
			GameObject DoorObject = GameObject.Find("Art/sc_machine_003/door");
			m_promptDoorTipHand.ShowPrompt(DoorObject, new Vector3(50,-50,0));
		}
		else
		{
			m_promptDoorTipHand.HidePrompt();
		}
	}
	
	void ShowDoorTipMoveHand(bool visible)
	{
		if (m_promptDoorTipMoveHand == null)
		{
			m_promptDoorTipMoveHand = new FingerVerticalPromptObjectYoYo();
		}
		
		if (visible)
		{
			GameObject HandObject = GameObject.Find("Art/sc_machine_003/hand");
			m_promptDoorTipMoveHand.ShowPrompt(HandObject, 1, new Vector3(50, 200, 0));
		}
		else
		{
			m_promptDoorTipMoveHand.HidePrompt();
		}
	}

	void ShowDoorTipArrow(bool visible)
	{
		if (m_promptDoorTipArrow == null)
		{
			m_promptDoorTipArrow = new ArrowsPromptObject();
		}
		
		if (visible)
		{
			GameObject DoorObject = GameObject.Find("Art/sc_machine_003/door");
			m_promptDoorTipArrow.ShowPrompt(DoorObject, 1.0f);
		}
		else
		{
			m_promptDoorTipArrow.HidePrompt();
		}
	}
	
	protected override PageNumber GetPageNum () 
	{
		return PageNumber.P010;
	}

	void ShowPlantBasket()
	{
		GameObject basket = GameObject.Find("Art/sc_basket");
		HOTween.To(basket.transform, 0.5f, "localPosition", new Vector3(0, 0, 3.87f));

		Common.PlaySoundEffect("P010:1002");
	}

	void HidePlantBasket()
	{
		GameObject basket = GameObject.Find("Art/sc_basket");
		HOTween.To(basket.transform, 0.5f, "localPosition", Vector3.zero);

		Common.PlaySoundEffect("P010:1002");
	}

	// 选择饲料按钮事件
	public void OnSelectFeedButtonClick()
	{
		// The name of the button that raised the event picks the feed; any other name returns and
		// leaves the dialog open.
		string name = WJNGUIEventDelegate.Current.name;

		Common.PlaySoundEffect("Home:1008");

		GameObject bagPolySurfaceObject;
		if (name == "ButtonPig")
		{
			m_selectedFeedType = FeedType.Pig;

			bagPolySurfaceObject = WJUtils.FindGameObjectByName(GameObject.Find("sc_machine_003_bag"), "polySurface55");
			bagPolySurfaceObject.SetActive(true);
		}
		else if (name == "ButtonCow")
		{
			m_selectedFeedType = FeedType.Cow;

			bagPolySurfaceObject = WJUtils.FindGameObjectByName(GameObject.Find("sc_machine_003_bag"), "polySurface56");
			bagPolySurfaceObject.SetActive(true);
		}
		else if (name == "ButtonSheep")
		{
			m_selectedFeedType = FeedType.Sheep;

			bagPolySurfaceObject = WJUtils.FindGameObjectByName(GameObject.Find("sc_machine_003_bag"), "polySurface57");
			bagPolySurfaceObject.SetActive(true);
		}
		else
		{
			return;
		}

		HideSelectFeedDialog();
	}
	
	// 门点击事件
	public void OnDoorClick()
	{
		if (m_gameStatus == GameStatus.WaitOpenDoor)
		{
			m_machine.animation.Play("sc_machine_003_opendoor");

			Common.PlaySoundEffect("P010:1001");

			ShowDoorTipHand(false);
		}
	}

	// 手拖拽结束事件
	public void OnHandDragEnd()
	{
		// Stops both loops on any drag end, whatever the state.
		Common.StopSoundEffect("P010:1006");
		Common.StopSoundEffect("P010:1007");
	}

	// 手拖拽开始事件
	public void OnHandDragStart()
	{
		if (m_gameStatus == GameStatus.WaitMakeFeed)
		{
			ShowDoorTipMoveHand(false);
		}
	}

	// 手拖拽事件
	public void OnHandDrag(Vector2 delta)
	{
		if (m_gameStatus == GameStatus.WaitMakeFeed)
		{
			// Each sound starts only when not already playing, so it is not restarted on every
			// drag event.
			if (!Common.IsPlaySoundEffect("P010:1006"))
				Common.PlaySoundEffect("P010:1006");
			if (!Common.IsPlaySoundEffect("P010:1007"))
				Common.PlaySoundEffect("P010:1007");

			// Only the vertical size counts, so dragging up and dragging down both drive the
			// machine.
			m_dragDistance.y += Mathf.Abs(delta.y);
		}
	}
	
	// 机器动画结束
	public void OnMachineAnimationComplete()
	{
		// The end of the door-open clip unlocks plant adding. In WaitMakeFeed, Play() replays the
		// default clip, which GotoMakeFeedStatus sets to the making clip with WrapMode.Once, so
		// the machine keeps cycling.
		if (m_gameStatus == GameStatus.WaitOpenDoor)
		{
			m_gameStatus = GameStatus.WaitAddPlant;

			ShowPlantBasket();
		}
		else if (m_gameStatus == GameStatus.WaitMakeFeed)
		{
			m_machine.animation.Play();
		}
	}
	
	// 设置拖拽碰撞体的启用状态
	void SetDragColliderEnabled(bool enabled)
	{
		Transform colliderRoot = GameObject.Find("DragCollider").transform;
		foreach (Transform t in colliderRoot)
		{
			t.gameObject.SetActive(enabled);
		}
	}
	
	/// <summary>
	/// m_stopDragFlag makes OnPlantMoving ignore the rest of a drag once the plant is taken or
	/// turned away; m_dragFlagComplete tells OnPlantTouchEnd to destroy it. Both are reset on each
	/// touch begin.
	/// </summary>
	bool m_stopDragFlag;
	bool m_dragFlagComplete;
	
	// 拖拽开始事件
	bool OnPlantTouchBegin(DragObject sender)
	{
		Common.PlaySoundEffect("P010:1003");

		// The plant key is the text after the last underscore, e.g. "plant_corn" gives "corn",
		// which matches "Corn" without regard to case.
		string plantName = sender.name;
		int pos = plantName.LastIndexOf('_');
		plantName = plantName.Substring(pos + 1);
		FeedInfo feedInfo = GetFeedInfo(plantName);
		if (feedInfo != null && feedInfo.Count < feedInfo.NeedCount)
			ShowDoorTipArrow(true);



		SetDragColliderEnabled(true);

		m_stopDragFlag = false;
		m_dragFlagComplete = false;
		
		Transform trans = sender.gameObject.transform;
		Vector3 pos1 = trans.position;
		// Moves the plant to where the camera ray through it meets a plane 0.5 units along -z from
		// it, so it stays on the same line of sight.
		Plane plane = new Plane(Vector3.back, pos1 + new Vector3(0, 0, -0.5f));
		Vector3 origin = Camera.main.transform.position;
		Ray ray = new Ray(origin, pos1 - origin);
		float rayLength;
		if (plane.Raycast(ray, out rayLength))
		{
			Vector3 crossPos =  ray.GetPoint(rayLength);
			HOTween.To(sender.gameObject.transform, 0.1f, "position", crossPos);
			return true;
		}
		
		return false;
	}
	
	// 拖拽结束事件
	bool OnPlantTouchEnd(DragObject sender)
	{
		SetDragColliderEnabled(false);

		ShowDoorTipArrow(false);
		
		// Only a plant taken into the machine is destroyed; one that was turned away stays.
		if (m_dragFlagComplete)
		{
			Destroy(sender.gameObject);
			return true;
		}
		
		return false;
	}

	// 移动中事件
	bool OnPlantMoving(DragObject sender, Vector2 delta)
	{
		if (m_stopDragFlag)
		{
			return true;
		}

		// The check fires as soon as the plant's position lands on the door, before release.
		if (WJUtils.IsWorldPointHitGameObject(sender.transform.position, m_door))
		{
			string plantName = sender.name;
			int pos = plantName.LastIndexOf('_');
			plantName = plantName.Substring(pos + 1);
			FeedInfo feedInfo = GetFeedInfo(plantName);
			// A plant not in the recipe, or one whose count is already full, is sent back with an
			// error sound.
			if (feedInfo == null || feedInfo.Count == feedInfo.NeedCount)
			{
				m_stopDragFlag = true;

				sender.GoBack(true);

				ShowDoorTipArrow(false);

				Common.PlaySoundEffect("P010:1005");

				return false;
			}
			
			feedInfo.Count += 1;

			Common.PlaySoundEffect("P010:1004");
			
			// Once every count is full, later plants are turned away, so this schedules the next
			// stage only once.
			if (RefreshFeedPanel())
			{
				Invoke("OnAddPlantComplete", 0.3f);
			}

			Transform trans = sender.transform;
			HOTween.To(trans, 0.2f, "localScale", new Vector3(0.1f, 0.1f, 0.1f));
			// The plant shrinks and flies into the door, then is hidden; OnPlantTouchEnd destroys
			// it when the touch ends.
			HOTween.To(trans, 0.2f, new TweenParms().Prop("position", m_door.transform.position).OnComplete((TweenEvent te) => {
				sender.renderer.enabled = false;
			}));

			m_stopDragFlag = true;
			m_dragFlagComplete = true;

			ShowDoorTipArrow(false);

			return true;
		}
		
		return false;
	}
	
	// 移动结束事件
	bool OnPlantMoveEnd(DragObject sender)
	{
		// Always false; the work is done in OnPlantMoving.
		return false;
	}
	
	FeedInfo GetFeedInfo(string plantName)
	{
		foreach (FeedInfo t in m_feedInfoList)
		{
			if (t.PlantName.Equals(plantName, StringComparison.CurrentCultureIgnoreCase))
			{
				return t;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Returns true only when every count equals its need; an empty list also gives true.
	/// </summary>
	bool RefreshFeedPanel()
	{
		bool ret = true;

		Transform parent = FeedPanel.transform;
		for (int i = 0; i < m_feedInfoList.Count; i++)
		{
			FeedInfo feedInfo = m_feedInfoList[i];

			UILabel labelCountObject = parent.Find("LabelPlant" + (i+1)).GetComponent<UILabel>();
			labelCountObject.text = feedInfo.Count + "/" + feedInfo.NeedCount;
			
			if (feedInfo.Count == feedInfo.NeedCount)
			{
				Transform spriteOkObject = parent.Find("SpriteOK" + (i+1));
				// The OK mark, its effect and its sound run only the first time a slot fills,
				// popping the mark from scale zero.
				if (!spriteOkObject.gameObject.activeSelf)
				{
					spriteOkObject.localScale = Vector3.zero;
					spriteOkObject.gameObject.SetActive(true);
					
					parent.Find("effect" + (i+1)).gameObject.SetActive(true);

					Common.PlaySoundEffectOneShot("P001:1009");

					HOTween.To(spriteOkObject, 0.3f, "localScale", Vector3.one);
				}
			}
			else
			{
				ret = false;
			}
		}

		return ret;
	}
	
	void OnAddPlantComplete()
	{
		StartCoroutine("GotoMakeFeedStatus");
	}
	
	/// <summary>
	/// Basket out, then panel out 0.2 s later, door shut 0.5 s after that, and the hand hint 0.5 s
	/// later. The making and bag clips start at speed 0, so they stay paused until the timer sets
	/// the machine speed and moves the bag time.
	/// </summary>
	IEnumerator GotoMakeFeedStatus()
	{
		m_gameStatus = GameStatus.WaitMakeFeed;

		HidePlantBasket();

		yield return new WaitForSeconds(0.2f);

		HideFeedPanel();

		yield return new WaitForSeconds(0.5f);

		// 关门
		m_machine.animation.Play("sc_machine_003_shutdoor");
		Common.PlaySoundEffect("P010:1001");

		yield return new WaitForSeconds(0.5f);

		ShowDoorTipMoveHand(true);

		// 显示进度条
		SliderProgress.value = 0;
		SliderProgress.gameObject.FadeInChildren(0.3f, true, true);
		
		// 开始制作饲料
		m_machine.animation["sc_machine_003_making"].wrapMode = WrapMode.Once;
		m_machine.animation["sc_machine_003_making"].speed = 0;
		m_machine.animation.clip = m_machine.animation.GetClip("sc_machine_003_making");
		m_machine.animation.Play();
		
		m_bag.animation["sc_machine_003_bag"].speed = 0;
		m_bag.animation.Play();

		InvokeRepeating("CheckMachineSpeedTimer", 0.2f, 0.2f);
	}

	void HideFeedPanel()
	{
		Vector3 pos = FeedPanel.transform.localPosition;
		pos.x = 300;
		HOTween.To(FeedPanel.transform, 0.3f, "localPosition", pos);
	}

	void CheckMachineSpeedTimer()
	{
		// Scales the raw drag by the UI root's pixelSizeAdjustment. For example, 400 at adjustment
		// 1 gives speed 4 and adds 0.06 progress. The top speed of 10 adds 0.15 per 0.2 s tick, so
		// filling the bar takes at least seven ticks.
		m_dragDistance *= WJNGUITools.GetActiveUIRoot().pixelSizeAdjustment;
		float speed = Mathf.Clamp(m_dragDistance.y/100, 0, 10);
		m_machine.animation["sc_machine_003_making"].speed = speed;
		m_machineEffect.emit = speed > 0;

		float value = Mathf.Clamp01(SliderProgress.value + (speed/10)*0.15f);
		SliderProgress.value = value;
		if (SliderProgress.value >= 1.0f)
		{
			Common.PlaySoundEffect("P010:1008");
			m_machineEffect.emit = false;
			CancelInvoke("CheckMachineSpeedTimer");

			m_gameStatus = GameStatus.Completed;

			// 进度条淡出
			SliderProgress.gameObject.FadeOutChildren(0.3f, true, true);

			Invoke("DoGameCompleted", 0.2f);
		}
		
		// Moves the paused bag clip in step with progress, with 0 to 1 mapped to time 0 to 8.
		m_bag.animation["sc_machine_003_bag"].time = 8.0f * value;
		
		// Cleared so that each tick measures only the drag since the one before.
		m_dragDistance.y = 0;
	}

	void DoGameCompleted()
	{
		// 饲料出来了
		Common.PlaySoundEffect("P010:1009");

		// The bag moves to the first point, then turns and moves to its final spot.
		TweenParms act1 = new TweenParms();
		act1.Prop ("localPosition", new Vector3(-0.7473621f, 1.1f, -13));
		act1.OnComplete(() => {
			HOTween.To(m_bag.transform, 0.3f, "localPosition", new Vector3(1.727238f, 1.595545f, -14));
			HOTween.To(m_bag.transform, 0.3f, "localRotation", new Vector3(0, -100, 0));
		});

		HOTween.To(m_bag.transform, 0.3f, act1);
		
		if (PBase.SceneParamCallback == "PigFeed" ||
			PBase.SceneParamCallback == "CowFeed" ||
			PBase.SceneParamCallback == "SheepFeed")
		{
			// Builds the page key from the callback, e.g. "PigFeed" becomes "PigP003".
			string page = PBase.SceneParamCallback.Replace("Feed", "P003");
			DataManager.DataCenter.SetGameLastPlayTime(page);
			DataManager.DataCenter.Task.CompletePopupTask(page);
		}

		CompleteGame(0.4f);
	}

	// 发放奖励
	protected override void DoTakeGameRewards(Vector3 rewardsPosWorld) 
	{
		// The passed position is ignored, and rewards appear at the bag's polySurface53.
		rewardsPosWorld = m_bag.transform.Find("polySurface53").position;

		base.DoTakeGameRewards(rewardsPosWorld);
		
		// The amounts come from the template chosen in InitAnimalFeed.
		DataManager.DataCenter.Coins.AddCoins(m_feedTemplate.Coins, rewardsPosWorld);
		DataManager.DataCenter.Repertory.AddGoods(m_feedTemplate.GoodsId, m_feedTemplate.GoodsCount, rewardsPosWorld);
	}
}

/*
 * Runs the animals inside a pen. Each animal walks a path, stops for a random idle clip, then
 * walks again, and feeding interrupts that loop. OnAwake builds m_animalList and starts each walk.
 * From then on, HOTween completion callbacks and the OnAnimalAnyAnimationComplete event move
 * AnimalStatus through walk, idle, walk-to-eat, eat and eat-happy, then back to walking. An
 * animal's list position is also its template row index, and the first entry alone decides whether
 * feeding is under way and pays the reward. The toolbar half shows this pen's game buttons with
 * their cooldown and lock state, and routes clicks to games, the fence store or feeding.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using Holoville.HOTween.Plugins;

public abstract class RailingAnimal : RailingBase {
	/// <summary>
	/// Passed to WJUtils.RandomInt and offset by one to pick how many loops each walk tween runs.
	/// </summary>
	private const int ANIMAL_WALK_MAX = 1 + 2;

	/// <summary>
	/// Number of eat clips an animal finishes before the happy clip. The counter starts at 0 and is
	/// checked after each completed clip, so with 2 the eat clip plays twice.
	/// </summary>
	private const int ANIMAL_EAT_COUNT = 2;

	// 动物自动去吃草的时间范围
	private const float ANIMAL_GOTO_EAT_MIN_TIME = 2.0f;

	/// <summary>
	/// The same range also sets the duration of the walk back in FeedCompleteAndGoBack.
	/// </summary>
	private const float ANIMAL_GOTO_EAT_MAX_TIME = 2.5f;

	/// <summary>
	/// Holds only animals that run the walk and eat cycle; the guide's hungry pig is never added.
	/// An animal's position here is the index GetAnimalTemplate passes to P003AnimalTemplate.Tem.
	/// </summary>
	private List<AnimalInfo> m_animalList = new List<AnimalInfo>();

	/// <summary>
	/// sNone before the first walk and after feeding; sWalk on the path; sIdleAni during one random
	/// clip; sWalkToEat while moving to the feed; sEat during the counted eat clips; sEatHappy
	/// during the final clip before walking back.
	/// </summary>
	private enum AnimalAnimationStatus {
		sNone,
		sWalk,
		sIdleAni,
		sWalkToEat,
		sEat,
		sEatHappy
	}

	/// <summary>
	/// AnimalGo is the anchor that tweens move, and AnimalModelGo is its "animal" child that plays
	/// clips. OriginLocalPoint is the anchor's starting position, used to rebase the feeding route.
	/// AnimationEatCount counts the eat clips finished in the current feeding.
	/// </summary>
	private class AnimalInfo {
		public GameObject AnimalGo;
		public AnimalAnimationStatus AnimalStatus;
		public GameObject AnimalModelGo;
		public Vector3 OriginLocalPoint;
		public int AnimationEatCount;

		public AnimalInfo(GameObject go, GameObject modelGo, AnimalAnimationStatus status) {
			AnimalGo = go;
			AnimalModelGo = modelGo;
			AnimalStatus = status;
		}
	}

	protected abstract string GetGameName ();

	protected abstract string GetAnimalFeedGoodsId ();

	protected abstract string GetAnimalSoundEffectKey();

	protected RailingAnimal() : base() {
	}

	/// <summary>
	/// Outside a friend's scene, swaps the pen's dress-up child for the prefab the data center
	/// names. The new child keeps the old name, parent and position, so later lookups by that path
	/// find the replacement. Then registers every animal listed in the templates and starts it
	/// walking.
	/// </summary>
	protected override void OnAwake () {
		base.OnAwake();

		if (!IsFriendScene)
		{
			string animalFencePrefab = DataManager.DataCenter.GetAnimalFencePrefabFullpath(GetRailingName());
			if (!string.IsNullOrEmpty(animalFencePrefab))
			{
				GameObject animalFenceGo = GameObject.Instantiate(Resources.Load(animalFencePrefab) as GameObject)as GameObject;
				Transform animalFenceTrans = animalFenceGo.transform;
				GameObject fenceOriginGo = this.transform.Find("sc_" + GetRailingName().ToLower()+ "pen_dressup").gameObject;
				Transform fenceOriginTrans = fenceOriginGo.transform;
				animalFenceGo.name = fenceOriginGo.name;
				animalFenceTrans.parent = fenceOriginTrans.parent;
				animalFenceTrans.position = fenceOriginTrans.position;
				// DestroyImmediate removes the old child at once, so the replacement is the only
				// object with that name in the same frame.
				GameObject.DestroyImmediate(fenceOriginGo);
			}
		}
		
		Transform animalAnchor = this.transform;
		List<P003AnimalTemplate> animalSettings = P003AnimalTemplate.Lis(new object[]{GetRailingName()});
		// Animal needs to be hungry when starting for guide.
		bool needAnimalHungry = DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sStart;
		foreach (P003AnimalTemplate setting in animalSettings) {
			// Rows with an empty object name have no scene animal and are skipped.
			if (setting.GameObjectName != string.Empty)
			{
				Transform animalAnchorTrans = animalAnchor.Find(setting.GameObjectName);
				GameObject go = animalAnchorTrans.gameObject;
				GameObject animalSubGo = animalAnchorTrans.Find("animal").gameObject;
				// In the guide's start phase the row keyed "Pig:1" only loops its hunger clip at a
				// fixed turn. It never enters m_animalList, so the walk, feed and event logic
				// leave it alone.
				if (needAnimalHungry && setting.key == "Pig:1") {
					animalSubGo.animation["an_pig_001_hunger"].wrapMode = WrapMode.Loop;
					animalSubGo.animation.Play("an_pig_001_hunger");
					animalSubGo.transform.localRotation = Quaternion.Euler(0, 30, 0);
				} else {
					AnimalInfo info = new AnimalInfo(go, animalSubGo, RailingAnimal.AnimalAnimationStatus.sNone);
					m_animalList.Add(info);
					// Captured before the first walk tween moves the anchor; both feeding routes
					// are rebuilt around this point.
					info.OriginLocalPoint = animalAnchorTrans.localPosition;
					
					// Clip completions on the model are sent by name to
					// OnAnimalAnyAnimationComplete on this object, which advances the state
					// machine.
					WJAnimationEventDelegate animationCompleteDelegate = animalSubGo.AddComponent<WJAnimationEventDelegate>();
					animationCompleteDelegate.EventTarget = this.gameObject;
					animationCompleteDelegate.OnAnyAnimationCompleteMethod = "OnAnimalAnyAnimationComplete";
					// Must come after the Add above, because PlayAnimalWalk looks the animal up in
					// m_animalList.
					PlayAnimalWalk(go);
				}
			}
		}
	}

	/// <summary>
	/// Caches the shared animal toolbar and its follow and event components, which the button
	/// helpers below read. In a friend's scene they stay unset.
	/// </summary>
	protected override void OnStart ()
	{
		base.OnStart ();

		// 动物围栏商店
		if (!IsFriendScene)
		{
			m_toolbarTrans = GameObject.Find("UI Root").transform.Find("Screen_Center/ToolbarAnimal");
			m_toolbarFollow = m_toolbarTrans.GetComponent<WJNGUIFollow3D>();
			m_toolbarEvent = m_toolbarTrans.GetComponent<WJNGUIEventDelegate>();
		}

		// A random first delay of 0 to 5 seconds staggers pens; PlayAnimalSoundEffect then
		// reschedules itself every 5 to 10 seconds.
		Invoke("PlayAnimalSoundEffect", Random.Range(0f, 5f));
	}
	
	void PlayAnimalSoundEffect() {
		Common.PlaySoundEffect3D(gameObject, GetAnimalSoundEffectKey(), 0);
		Invoke("PlayAnimalSoundEffect", Random.Range(5f, 10f));
	}

	protected override void OnRailingClick ()
	{
		// 点击动物的时候显示游戏的工具面板
		if (!m_isToolbarShowing)
		{
			// For the cow pen GetGameName returns P005, so ButtonP005 is hidden here and shown
			// again below, while P001 and P004 stay hidden.
			SetButtonVisible("ButtonP001", false);
			SetButtonVisible("ButtonP004", false);
			SetButtonVisible("ButtonP005", false);
			
			string gameName = "Button" + GetGameName();
			SetButtonVisible(gameName, true);
			// Cooldown text is recomputed on each open, because the remaining seconds are taken
			// from the clock at call time.
			CheckGameButtonCDTime(gameName);
			CheckGameButtonCDTime("ButtonP002");
			CheckGameButtonCDTime("ButtonP003");
			CheckGameButtonLock(gameName);
			CheckGameButtonLock("ButtonP002");
			CheckGameButtonLock("ButtonFence");
		}
		
		base.OnRailingClick ();
	}
	
	/// <summary>
	/// Each button has a label under "Label/" named with "Button" replaced by "Label", so
	/// ButtonP001 pairs with Label/LabelP001. Both are toggled together.
	/// </summary>
	private void SetButtonVisible(string buttonName, bool visible)
	{
		m_toolbarTrans.Find (buttonName).gameObject.SetActive(visible);
		
		// Button name is begin with Button.
		string labelName = buttonName.Replace("Button", "Label");
		m_toolbarTrans.Find("Label/"+labelName).gameObject.SetActive(visible);
	}

	/// <summary>
	/// The Lock overlay shows only on the cow pen, and only while Common.IsInAppPurchasedAny
	/// returns false. Buttons without a Lock child are left as they are.
	/// </summary>
	private void CheckGameButtonLock(string buttonName)
	{
		Transform lockTrans = m_toolbarTrans.Find(buttonName + "/Lock");
		if (lockTrans)
		{
			lockTrans.gameObject.SetActive(GetRailingName() == "Cow" && !Common.IsInAppPurchasedAny());
		}
	}

	protected void CheckGameButtonCDTime(string buttonName) {
		string labelName = buttonName.Replace("Button", "Label");
		RailingToolbarLabel label = m_toolbarTrans.Find("Label/"+labelName).GetComponent<RailingToolbarLabel>();
		string gameName = GetGameNameByButtonName(buttonName);
		
		if (DataManager.DataCenter.IsGameCDTimeout(gameName)) {
			label.ShowNormalText();
		} else {
			// Seconds left equal the template CDTime minus the whole seconds since the last play.
			// With CDTime 60 and the last play 45.7 s ago, (int)45.7 is 45, so 15 is shown.
			int leftTime = GameCDTimeTemplate.Tem(new object[]{gameName}).CDTime - (int)(Time.realtimeSinceStartup - DataManager.DataCenter.GetGameLastPlayTime(gameName));
			label.ShowTimeout(leftTime);
		}
	}

	/// <summary>
	/// A missing label or label component counts as enabled, so buttons without a cooldown label
	/// are never blocked.
	/// </summary>
	protected bool IsGameButtonCDEnabled(string buttonName) {
		string labelName = buttonName.Replace("Button", "Label");
		Transform labelTrans = m_toolbarTrans.Find("Label/"+labelName);
		if (!labelTrans) {
			return true;
		}
		RailingToolbarLabel label = labelTrans.GetComponent<RailingToolbarLabel>();
		if (!label) {
			return true;
		}
		return label.IsButtonEnabled;
	}

	/// <summary>
	/// Strips "Button" and prefixes the pen name: on the cow pen, ButtonP002 becomes CowP002 and
	/// ButtonFence becomes CowFence.
	/// </summary>
	protected string GetGameNameByButtonName(string buttonName) {
		return GetRailingName() + buttonName.Replace("Button", string.Empty);
	}

	/// <summary>
	/// A button still on cooldown shows message C001 and leaves the toolbar open. Every other path,
	/// including unmatched names, ends by hiding the toolbar.
	/// </summary>
	public override void OnToolbarClick ()
	{
		base.OnToolbarClick ();

		// 点击了动物工具面板的按钮=》等价于点击了动物
		
		string buttonName = UIButton.current.name;
		
		if (!IsGameButtonCDEnabled(buttonName))
		{
			MessageBoxDialog.ShowMessage(MessageTemplate.Tem(new object[]{"C001"}).Text);
			return;
		}
		
		if (buttonName == "ButtonP001") // 运送牛奶
		{
			Common.OpenGame("P001", GetRailingName(), string.Empty);
		}
		else if (buttonName == "ButtonP005") // 动物大聚会
		{
			Common.OpenGame("P005", GetRailingName(), string.Empty);
		}
		else if (buttonName == "ButtonP004") // 收集道具
		{
			Common.OpenGame("P004", GetRailingName(), string.Empty);
		}
		else if (buttonName == "ButtonP002") // 赏金大猎捕
		{
			Common.OpenGame("P002", GetRailingName(), string.Empty);
		}
		else if	(buttonName == "ButtonFence") // 换围栏
		{
			// A visible Lock child sends the player to the general store instead of the fence
			// store.
			Transform lockTrans = UIButton.current.transform.Find("Lock");
			if (lockTrans && lockTrans.gameObject.activeSelf)
			{
				Store.ShowDialog(null);
			}
			else
			{
				OpenFenceStore();
			}
		}
		else if (buttonName == "ButtonP003")
		{
			OnToolbarClickFeedAnimal();
		}
		
		HideToolbar();
	}

	/// <summary>
	/// Returns true only when feed is in stock; feeding then runs 0.5 s later, and the item is
	/// spent only inside DoFeedAnimal. With no stock, shows a Yes/No prompt whose Yes opens game
	/// P010 with the pen name and "&lt;pen&gt;Feed". The method returns false whatever the answer.
	/// </summary>
	public bool OnToolbarClickFeedAnimal() {
		if (DataManager.DataCenter.Repertory.GetGoodsCount(GetAnimalFeedGoodsId()) > 0)
		{
			FeedAnimal(0.5f);
			return true;
		}
		else
		{
			MessageBoxDialog.ShowMessageYesNo(MessageTemplate.Tem(new object[]{"C009"}).Text, delegate(MessageBoxDialog.MessageBoxResult result) {
				if (result == MessageBoxDialog.MessageBoxResult.Yes)
				{
					// 跳转到游戏面包房
					Common.OpenGame("P010", GetRailingName(), GetRailingName()+"Feed");											
				}
			});
		}
		return false;
	}

	/// <summary>
	/// Hands the FenceStore under Screen_Left the pen's dress-up child, found by the same name
	/// OnAwake keeps when it swaps the prefab.
	/// </summary>
	private void OpenFenceStore()
	{
		GameObject fenceBaseGameObject = this.transform.Find("sc_" + GetRailingName().ToLower()+ "pen_dressup").gameObject;
		FenceStore store = GameObject.Find ("UI Root/Screen_Left").transform.Find ("FenceStore").GetComponent<FenceStore> ();
		store.Show (fenceBaseGameObject, GetRailingName());
	}

	/// <summary>
	/// Only animals not yet moving, walking or idling stop their tween and loop the hunger clip.
	/// Animals in a feeding state are untouched, and AnimalStatus is not changed.
	/// </summary>
	public void PopupTaskAnimalHungry()
	{
		// 饥饿的动物要立即停止动作站立不动，表现很饿
		foreach(AnimalInfo info in m_animalList)
		{
			if (info.AnimalStatus == AnimalAnimationStatus.sNone || info.AnimalStatus == AnimalAnimationStatus.sIdleAni ||info.AnimalStatus == AnimalAnimationStatus.sWalk)
			{
				HOTween.Kill(info.AnimalGo.transform);
				P003AnimalTemplate setting = GetAnimalTemplate(info.AnimalGo);
				PlayAnimalAnimation(info.AnimalGo, setting.AnimationHungry, true);
			}
		}
	}
	
	// 拿起口粮到动物面前
	// 如果全体动物正在被投喂则不再次投喂
	public void FeedAnimal(float delay = 0)
	{
		// A delay of zero or less runs at once; otherwise Invoke defers the call, so
		// DoFeedAnimal's checks happen when it fires.
		if (delay <= 0)
		{
			DoFeedAnimal();
		}
		else
		{
			Invoke("DoFeedAnimal", delay);
		}
	}
	
	/// <summary>
	/// Three checks run in order: no animals, the first animal already walking to eat or eating,
	/// and failing to take one feed item. Only after all pass are the cooldown stamped, the popup
	/// task completed and every animal sent along its second path with a random 2 to 2.5 s tween.
	/// </summary>
	private void DoFeedAnimal()
	{
		if (m_animalList.Count == 0)
		{
			Debug.Log("no animal.");
			return;
		}
		// Only the first animal's status is checked; it represents the group, because the loop
		// below switches every animal together.
		if (m_animalList[0].AnimalStatus == AnimalAnimationStatus.sWalkToEat || m_animalList[0].AnimalStatus == AnimalAnimationStatus.sEat)
		{
			Debug.Log("eating.");
			return;
		}
		// UseGoods both checks and spends, so the item is deducted only after the eating check has
		// passed.
		if (!DataManager.DataCenter.Repertory.UseGoods(GetAnimalFeedGoodsId(), 1))
		{
			Debug.Log("no feed.");
			return;
		}

		// Keyed like the toolbar cooldown, for example CowP003, so ButtonP003's label starts
		// counting down.
		DataManager.DataCenter.SetGameLastPlayTime(GetRailingName()+"P003");
		DataManager.DataCenter.Task.CompletePopupTask(GetRailingName()+"P003");
		TaskPopup popup = GetComponent<TaskPopup>();
		if (popup)
		{
			popup.HideToolbar();
		}

		// Cow pens use their own particle prefab. The effect spawns 4 units above the first
		// animal's feed point and is destroyed after 2 seconds.
		string path = (GetRailingName() == "Cow" ? "Particles/feedcow/feedcow" : "Particles/feed/feed");
		GameObject feedGo = GameObject.Instantiate(Resources.Load(path) as GameObject) as GameObject;
		feedGo.transform.position = this.transform.Find(GetAnimalTemplate(m_animalList[0].AnimalGo).FeedGameObjectName).position + new Vector3(0, 4, 0);
		Destroy(feedGo, 2);

		Common.PlaySoundEffect3D(gameObject, "Home:1021", 1);
		Common.PlaySoundEffectOneShot("Home:1022");
		
		foreach(AnimalInfo info in m_animalList)
		{
			GameObject go = info.AnimalGo;
			Transform goTrans = go.transform;
			P003AnimalTemplate setting = GetAnimalTemplate(go);

			info.AnimalStatus = AnimalAnimationStatus.sWalkToEat;
			PlayAnimalAnimation(go, setting.AnimationWalk, true);
			// Stops the walk tween so that only the new feeding tween drives localPosition.
			HOTween.Kill(goTrans);

			// Make up a new walk route
			var points = go.GetComponents<HOPath>()[1].Points;
			var newPoints = new Vector3[points.Length];
			newPoints[0] = goTrans.localPosition;
			for (int i=1; i<newPoints.Length; ++i) {
				newPoints[i] = info.OriginLocalPoint + points[i] - points[0];
			}
			PlugVector3Path plugPath = new PlugVector3Path(newPoints, false, PathType.Linear).OrientToPath(0, Axis.X | Axis.Z);
			TweenParms parms = new TweenParms();
			parms.Prop ("localPosition", plugPath);
			parms.Ease(EaseType.Linear);
			parms.OnComplete(OnAnimalGotoEatComplete, go);
			HOTween.To (goTrans, Random.Range(ANIMAL_GOTO_EAT_MIN_TIME, ANIMAL_GOTO_EAT_MAX_TIME), parms);
		}
	}

	/// <summary>
	/// Runs after the happy clip. It resets the status to sNone, pays the reward through the first
	/// animal only, then walks the rebased feeding route in reverse. For points p0..p3 the new path
	/// is origin+p3-p0, origin+p2-p0, origin+p1-p0, origin, ending on OriginLocalPoint.
	/// </summary>
	private void FeedCompleteAndGoBack(GameObject animalGo)
	{
		P003AnimalTemplate setting = GetAnimalTemplate(animalGo);
		AnimalInfo animalInfo = GetAnimalInfo(animalGo);
		animalInfo.AnimalStatus = AnimalAnimationStatus.sNone;
		int index = GetAnimalIndex(animalGo);
		// Only index 0 pays, so one feeding yields one reward however many animals finish.
		if (index == 0)
		{
			// 投喂完成给出收益
			Vector3 pos = this.transform.Find(setting.FeedGameObjectName).position;
			DataManager.DataCenter.Coins.AddCoins(setting.Coins, pos, true, false);
			Common.TakeGameRewards(PageNumber.P003, Vector3.zero, GetRailingName());
		}
		
		// Go back
		PlayAnimalAnimation(animalGo, setting.AnimationWalk, true);

		var points = animalGo.GetComponents<HOPath>()[1].Points;
		var newPoints = new Vector3[points.Length];
		for (int i=0; i<newPoints.Length; ++i) {
			newPoints[i] = animalInfo.OriginLocalPoint + points[newPoints.Length-i-1] - points[0];
		}
		PlugVector3Path plugPath = new PlugVector3Path(newPoints, false, PathType.Linear).OrientToPath(0, Axis.X | Axis.Z);
		TweenParms parms = new TweenParms();
		parms.Prop ("localPosition", plugPath);
		parms.Ease(EaseType.Linear);
		parms.OnComplete(OnAnimalGobackWalkComplete, animalGo);
		// On completion OnAnimalGobackWalkComplete calls PlayAnimalWalk, which restarts the normal
		// walk and idle loop.
		HOTween.To (animalGo.transform, Random.Range(ANIMAL_GOTO_EAT_MIN_TIME, ANIMAL_GOTO_EAT_MAX_TIME), parms);
	}

	/// <summary>
	/// Takes the anchor but plays on its "animal" child; loop selects WrapMode.Loop or
	/// WrapMode.Once.
	/// </summary>
	private void PlayAnimalAnimation(GameObject animalGo, string aniName, bool loop)
	{
		Transform animalTrans = animalGo.transform.Find("animal");
		Animation animation = animalTrans.animation;

		// NOTE: reset aniamtion to the first frame because loop animation will keep playing last frame after the animation component reset is not enabled.
		animation[aniName].time = 0;
		animation[aniName].wrapMode = (loop? WrapMode.Loop : WrapMode.Once);
		animation.Play(aniName);
	}
	
	/// <summary>
	/// Linear search by reference; returns -1 when the object is not tracked, as with the guide's
	/// hungry pig.
	/// </summary>
	private int GetAnimalIndex(GameObject animalGo)
	{
		for (int i = 0; i < m_animalList.Count; ++i) {
			if (animalGo == m_animalList[i].AnimalGo) {
				return i;
			}
		}
		return -1;
	}
	
	private AnimalInfo GetAnimalInfo(GameObject animalGo)
	{
		int index = GetAnimalIndex(animalGo);
		return m_animalList[index];
	}
	
	/// <summary>
	/// Looks the template up by pen name and list position, so the first tracked animal uses row 0.
	/// </summary>
	private P003AnimalTemplate GetAnimalTemplate(GameObject animalGo)
	{
		int index = GetAnimalIndex(animalGo);
		return P003AnimalTemplate.Tem (new object[]{GetRailingName(), index});
	}
	
	/// <summary>
	/// Loops the walk clip while the anchor follows its first HOPath for AnimationWalkTime per
	/// loop, over RandomInt(ANIMAL_WALK_MAX)+1 loops. When all loops end, OnAnimalWalkStoped plays
	/// an idle clip.
	/// </summary>
	private void PlayAnimalWalk(GameObject animalGo) 
	{
		P003AnimalTemplate setting = GetAnimalTemplate(animalGo);
		Transform trans = animalGo.transform;
		
		PlayAnimalAnimation(animalGo, setting.AnimationWalk, true);
		
		AnimalInfo info = GetAnimalInfo(animalGo);
		info.AnimalStatus = AnimalAnimationStatus.sWalk;
		
		// Follow path walk
		HOTween.Kill(trans);
		PlugVector3Path path = animalGo.GetComponent<HOPath>().MakePlugVector3Path().OrientToPath(0, Axis.X | Axis.Z);
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", path);
		parms.Ease(EaseType.Linear);
		parms.OnComplete(OnAnimalWalkStoped, animalGo);
		HOTween.To(trans, setting.AnimationWalkTime, parms).loops = WJUtils.RandomInt(ANIMAL_WALK_MAX) + 1;
	}
	
	/// <summary>
	/// The callback gets the object[] passed to OnComplete, whose element 0 is the anchor.
	/// AnimationOther is colon-separated, so "a:b:c" picks one of three clips at random. The clip
	/// plays once, and its completion under sIdleAni restarts the walk.
	/// </summary>
	private void OnAnimalWalkStoped(TweenEvent te)
	{
		GameObject animalGo = (GameObject)((object[])te.parms)[0];

		GetAnimalInfo (animalGo).AnimalStatus = AnimalAnimationStatus.sIdleAni;
		
		P003AnimalTemplate setting = GetAnimalTemplate(animalGo);
		string[] aniList = setting.AnimationOther.Split (':');
		string otherAni = aniList[WJUtils.RandomInt(aniList.Length)];
		PlayAnimalAnimation(animalGo, otherAni, false);
	}
	
	private void OnAnimalGotoEatComplete(TweenEvent te)
	{
		GameObject animalGo = (GameObject)((object[])te.parms)[0];
		
		// Set animal anim to eat
		AnimalInfo info = GetAnimalInfo (animalGo);
		// Resetting the count here makes every feeding play the full ANIMAL_EAT_COUNT eat clips
		// before the happy one.
		info.AnimationEatCount = 0;
		P003AnimalTemplate setting = GetAnimalTemplate(animalGo);
		PlayAnimalAnimation(animalGo, setting.AnimationEat, false);
		info.AnimalStatus = AnimalAnimationStatus.sEat;
	}
	
	private void OnAnimalGobackWalkComplete(TweenEvent te) 
	{
		GameObject animalGo = (GameObject)((object[])te.parms)[0];
		PlayAnimalWalk(animalGo);
	}
	
	/// <summary>
	/// Receives the model object, whose parent is the anchor. With ANIMAL_EAT_COUNT 2, the first
	/// eat completion raises the count to 1 and replays eat, and the second raises it to 2 and
	/// plays the happy clip. Completions under sNone, sWalk or sWalkToEat are ignored.
	/// </summary>
	public void OnAnimalAnyAnimationComplete(GameObject go) 
	{
		GameObject animalGo = go.transform.parent.gameObject;
		AnimalInfo info = GetAnimalInfo(animalGo);
		P003AnimalTemplate setting;
		if (info.AnimalStatus == AnimalAnimationStatus.sIdleAni) {
			PlayAnimalWalk(animalGo);
		}  else if (info.AnimalStatus == AnimalAnimationStatus.sEat) {
			++info.AnimationEatCount;
			if (info.AnimationEatCount >= ANIMAL_EAT_COUNT)
			{
				info.AnimalStatus = AnimalAnimationStatus.sEatHappy;
				setting = GetAnimalTemplate(animalGo);
				PlayAnimalAnimation(animalGo, setting.AnimationEatHappy, false);
			}
			else
			{
				setting = GetAnimalTemplate(animalGo);
				PlayAnimalAnimation(animalGo, setting.AnimationEat, false);
			}
		} else if (info.AnimalStatus == AnimalAnimationStatus.sEatHappy)
		{
			FeedCompleteAndGoBack(animalGo);
		}
	}
}

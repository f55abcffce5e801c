/*
 * Sets up the friend-visit scene. Awake adds the popup menu and friend UI prefabs under "UI Root"
 * and points their click targets at this object, so their button messages arrive at
 * OnPopupMenuClick and OnFriendUIButtonClick. Start frames the land, starts ambient butterflies
 * and fish, adds pen animals flagged for the friend scene, may step the game guide and shows a
 * bottom ad. Escape and the home and back buttons reopen the Home game.
 */
using UnityEngine;
/// <summary>
/// @Class FriendScene
/// @brief 好友場景
/// </summary>
public class FriendScene : MonoBehaviour {
	#region Monobehaviour
	void Awake()
	{
		AutoInitPopup();
		AutoInitFriendUI();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		
		Transform landRoot = GameObject.Find("_LBLibraryUnity_").transform;
		
		WJMoveZoomScreen.Current.FollowMe(landRoot,0.8f);
		
		HomeScene.StartButterFly();
		HomeScene.StartFish();
		
		RailingAnimalPig pig = GameObject.Find("Art/scene_land/animal/an_pigpen").
		                             AddComponent<RailingAnimalPig>();
		pig.IsFriendScene = true;
		
		RailingAnimalCow cow = GameObject.Find("Art/scene_land/animal/an_cowpen").
									 AddComponent<RailingAnimalCow>();
		cow.IsFriendScene = true;
		
		RailingAnimalSheep sheep = GameObject.Find("Art/scene_land/animal/an_sheeppen").
									   AddComponent<RailingAnimalSheep>();
		sheep.IsFriendScene = true;
		
		// Runs only in the sBeginViewFriend phase: one guide line is shown, hidden after 10
		// seconds, and the phase moves on so it is not shown again.
		if(DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sBeginViewFriend)
		{
			GameGuide guide = GameGuide.InitAndShow();		
			guide.Talk(1f,GameGuideTemplate.Tem("Home","6").Text,
			           GameGuideTemplate.Tem("Home","6").SoundKey);
			GameGuide.Current.Hide(10);
			DataManager.DataCenter.GameGuide.Phase = DataCenter.GameGuidePhase.sBeginDecorate;
		}
		
		Common.ShowAds(Common.AdsPosition.Bottom);
		CheckAdTimer();
		// After the immediate call, the ad offsets are applied again every second.
		InvokeRepeating("CheckAdTimer",1f,1f);
		
	
	}
	
	//是否能按返回判斷
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape works only once the game guide is completed.
			if(DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sCompleted)
				GoBack();
			
		}
	}
	
	#endregion
	
	#region private func
	protected void AutoInitPopup()
	{
		GameObject popupMenuFriend = NGUITools.AddChild(GameObject.Find ("UI Root"), 
			Resources.Load("UI/Common/Prefabs/PopupMenuFriend")as GameObject);
		popupMenuFriend.name = "PopupMenuFriend";
		PopupMenu popupMenu = popupMenuFriend.GetComponent<PopupMenu>();
		
		popupMenu.ButtonClickTarget = this.gameObject;
	}
	
	protected void AutoInitFriendUI()
	{
		GameObject friendUI = NGUITools.AddChild(GameObject.Find("UI Root"), 
		                                         Resources.Load("UI/Home/Prefabs/FriendUI") as GameObject);
		friendUI.name = "FriendUI";
		
		WJNGUIEventDelegate friendUIDelegate = friendUI.GetComponent<WJNGUIEventDelegate>();
		friendUIDelegate.EventTarget = this.gameObject;
	}
	
	#endregion
	
	#region event func
	protected virtual void OnPopupMenuClick(LBPopupMenu popupMenu)
    {
		// UIButton.current is the button being clicked.
		string name = UIButton.current.name;
		if(name == "but_home")
		{
			Common.PlaySoundEffectOneShot("Home:1008");
			GoBack();
		}
		
	}
	
	public void OnFriendUIButtonClick()
	{
		// The sound plays for every button, even names matched below by neither branch.
		Common.PlaySoundEffectOneShot("Home:1008");
		string name = WJNGUIEventDelegate.Current.name;
		if(name == "ButtonBack")
		{
			GoBack();
		}
		else if(name == "ButtonFriend")
		{
			Common.OpenNextFriend();
		}
		
	}
	#endregion
	
	#region private func
	private void GoBack()
	{
		Common.OpenGame("Home",string.Empty,string.Empty);
	}
	
	private void CheckAdTimer()
	{
		// Paths start with FriendUI, the name given to the instance in AutoInitFriendUI.
		string[] renderTargets = {"FriendUI/BottomLeft", 
			"FriendUI/BottomRight"};
		Common.SetUIAnchorOffsetByAds(renderTargets);
	}
	#endregion
	
	
}

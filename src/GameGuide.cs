/*
 * Tutorial overlay kept as a single instance in Current. InitAndShow builds it from a prefab under
 * the active UI root or reuses it, and turns off screen pan and zoom until DoHide turns them back
 * on. Four large border sprites and a center frame a highlighted area that MaskMoveTo moves and
 * scales; a change counter keeps a late tween from changing the center's clickability. Talk slides
 * in a panel that types text and plays a sound, the hand prompt loops a fade, and
 * LaunchBackgroundTouchEvent makes the mask sprites report touches.
 */
using UnityEngine;

public class GameGuide : MonoBehaviour {
	public delegate void GameGuideEventDelegate();
	public event GameGuideEventDelegate OnTouchBackground;
	public event GameGuideEventDelegate OnHided;
	
	public GameObject MaskGameObject;
	public UISprite SpriteTop;
	public UISprite SpriteBottom;
	public UISprite SpriteLeft;
	public UISprite SpriteRight;
	public UISprite SpriteCenter;
	public Collider CenterCollider;
	public GameObject TalkGameObject;
	public UILabel TalkLabelText;
	public UISprite SpriteHand;
	
	public static GameGuide Current = null;
	private GameGuideEventDelegate m_onTouchOutside = null;
	private string m_talkText = null;
	private string m_soundKey = null;
	/// <summary>
	/// Counter bumped by each SetMaskCenterClickable call; a mask tween that finds it changed
	/// leaves the collider alone.
	/// </summary>
	private int m_maskCenterClickableChangedFlag = 0;
	private Holoville.HOTween.Sequence m_spriteHandShowingSeq = null;
	
	public static GameGuide InitAndShow()
	{
		if(WJMoveZoomScreen.Current)
		{
			WJMoveZoomScreen.Current.MoveEnabled = false;
			WJMoveZoomScreen.Current.ZoomEnabled = false;
		}
		if(null == Current)
		{
			GameObject rootObj = WJNGUITools.GetActiveUIRootGameObject();
            GameObject guideObj = NGUITools.AddChild(rootObj, Resources.Load("UI/Common/Prefabs/GameGuide") as GameObject);		
			GameGuide gg =  guideObj.GetComponent<GameGuide>();
			gg.Show();
			return gg;
		}
		else
		{
			if(!Current.gameObject.activeSelf)
			{
				Current.Show();
			}
			return Current;
		}
	}
	
	void Awake()
	{
		Current = this;
		UIRoot uiRoot = WJNGUITools.GetActiveUIRoot();
		
		int screenWidth = (int)(Screen.width * uiRoot.pixelSizeAdjustment);
		int screenHeight = (int)(Screen.height* uiRoot.pixelSizeAdjustment);
		
		int horizontalSize = screenWidth * 3;
		int verticalSize = screenHeight * 2;
		// Example: 1024x768 with adjustment 1 gives top and bottom 3072x1536 and sides (3072 / 2 -
		// 128) 1408x256.
		int borderSideSize = horizontalSize / 2 - 128;
		int borderBottomSize = 256;
		
		SpriteTop.SetDimensions(horizontalSize,verticalSize);
		SpriteBottom.SetDimensions(horizontalSize,verticalSize);
		SpriteLeft.SetDimensions(borderSideSize,borderBottomSize);
		SpriteRight.SetDimensions(borderSideSize,borderBottomSize);
		
		// Same parked spot as MaskMoveToOutside.
		MaskGameObject.transform.localPosition = new Vector3(0,-600,0);
		
		UIAtlas uiAtlas = Common.GetLoadingAndroidAtlas();
		SpriteHand.atlas = uiAtlas;
		TalkGameObject.GetComponent<UISprite>().atlas = uiAtlas;
	}
	
	void OnDestroy()
	{
		Current = null;
	}
	
	public void Show()
	{
		WJNGUITools.FadeInChildren(gameObject, 0.3f, false, true);
	}
	public void Hide(float delay = 0)
	{
		// Cancelling first means only the latest delay counts.
		CancelInvoke("DoHide");
		Invoke("DoHide",delay);
	}
	
	private void DoHide()
	{
		if(WJMoveZoomScreen.Current)
		{
			WJMoveZoomScreen.Current.MoveEnabled = true;
			WJMoveZoomScreen.Current.ZoomEnabled = true;
		}
		// Pending talk steps are cancelled so the panel does not start after hiding.
		CancelInvoke("ShowTalkPanel");
		CancelInvoke("StartTalk");
		
		SpriteHand.gameObject.SetActive(false);
		WJNGUITools.FadeOutChildren(gameObject,0.3f,true);	
		if(OnHided != null)
			OnHided();
	}
	
	protected bool OnTouchBackgroundBegin(DragObject sender)
	{
		if(OnTouchBackground != null)
			OnTouchBackground();
		if(m_onTouchOutside != null)
			m_onTouchOutside();
		// Returning false lets DragObject go on with its own press handling; with NoTouchEffect
		// set, no tween plays.
		return false;
	}
	
	public void LaunchBackgroundTouchEvent(GameGuideEventDelegate onTouchOutside = null)
	{
		// Each call replaces the stored callback.
		m_onTouchOutside = onTouchOutside;
		GameObject[] border = new GameObject[]{SpriteTop.gameObject,SpriteBottom.gameObject
				,SpriteLeft.gameObject,SpriteRight.gameObject,SpriteCenter.gameObject};
		for(int i = 0 ; i < border.Length ; ++i)
		{
			DragObject dg = border[i].AddComponent<DragObject>();
			// The sprites only report touches: no press effect, no movement.
			dg.NoTouchEffect = true;
			dg.CanDragMove = false;
			dg.OnTouchBegin += OnTouchBackgroundBegin;
		}
	}
	

	public void Talk(float delay,string text, string soundKey)
	{
		// Kept in fields, so the invoke uses the text of the latest Talk call.
		m_talkText = text;
		m_soundKey = soundKey;
		if(!TalkGameObject.activeSelf)
		{
			Invoke("ShowTalkPanel",delay);
		}
		else
		{
			Invoke("StartTalk",delay);
		}
	}
	
	private void ShowTalkPanel()
	{
		if(TalkGameObject.activeSelf)
		{
			StartTalk();
		}
		else
		{
			TalkGameObject.SetActive(true);
			// A hidden panel slides up to y -211 first, and typing starts when it arrives.
			Holoville.HOTween.HOTween.To(TalkGameObject.transform,0.3f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(0,-211,0)).OnComplete(delegate(Holoville.HOTween.TweenEvent te)
			{
				StartTalk();
			}));
		
		}
		
	}
	
	private void StartTalk()
	{
		TalkLabelText.text = m_talkText;
		// Reset restarts the typewriter for the new text.
		TalkLabelText.GetComponent<TypewriterEffect>().Reset();
		if(!string.IsNullOrEmpty(m_soundKey))
		{
			Common.PlaySoundEffect(m_soundKey);
		}
		
	}
	
	public void HideTalkPanelImmediately()
	{
		TalkGameObject.SetActive(false);
	}
	
	public void HideTalkPanel(float delay)
	{
		Invoke("DoHideTalkPanel",delay);
	}
	
	private void DoHideTalkPanel()
	{
		// Slides down to y -572, then deactivates the panel.
		Holoville.HOTween.HOTween.To(TalkGameObject.transform,0.3f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(0,-572,0)).OnComplete(delegate(Holoville.HOTween.TweenEvent te)
		{
			TalkGameObject.SetActive(false);
		}));
	
	}
	
	public void MaskMoveTo(Vector3 posWorld3d, Vector3 scale, float duration = 0.5f)
	{
		Vector3 posWorldScreen = Camera.main.WorldToScreenPoint(posWorld3d);
		// Zero depth before mapping the screen point into the NGUI camera's world.
		posWorldScreen.z = 0;
		Vector3 posWorldNgui = UICamera.mainCamera.ScreenToWorldPoint(posWorldScreen);
		MaskMoveToNgui(posWorldNgui,scale,duration);
	}
	
	public void MaskMoveToNgui(Vector3 posWorldNgui, Vector3 scale, float duration = 0.5f)
	{
		int clickAbleChangedFlag = m_maskCenterClickableChangedFlag;
		Holoville.HOTween.HOTween.To(MaskGameObject.transform,duration,"localScale",
				scale,false,Holoville.HOTween.EaseType.Linear,0);
		Holoville.HOTween.HOTween.To(MaskGameObject.transform,duration,new Holoville.HOTween.TweenParms()
				.Prop("position",posWorldNgui)
				.Ease(Holoville.HOTween.EaseType.Linear).OnComplete(delegate(Holoville.HOTween.TweenEvent te)
			{
				// Example: flag 3 captured; a SetMaskCenterClickable call during the tween makes
				// it 4, so on completion 3 differs and nothing changes.
				if(clickAbleChangedFlag == m_maskCenterClickableChangedFlag)
					SetMaskCenterClickable(true);
			}));
	}
	
	public void MaskMoveToOutside()
	{
		MaskGameObject.transform.localPosition = new Vector3(0,-600,0);
	}
	
	public void SetMaskCenterClickable(bool enabled)//杜絕因之前未完結的訊息，導致狀態又被改變
	{
		m_maskCenterClickableChangedFlag++;//表示有任何設定則先前所有的InvokeAsyn訊息均不生效不管彼此內容是否一樣
		// Inverted: true turns the collider off so touches reach what lies under the center.
		CenterCollider.enabled = !enabled;
	}
	
	public void ShowHandClickPrompt(float delay = 0)
	{
		Invoke("DoShowHandClickPrompt",delay);
	}
	
	private void DoShowHandClickPrompt()
	{
		Holoville.HOTween.HOTween.Kill(SpriteHand);
		// Killing the hand's tweens kills the looping fade sequence too, so it is built again.
		m_spriteHandShowingSeq = null;
		SpriteHand.color = new Color(1,1,1,0);
		SpriteHand.gameObject.SetActive(true);
		if(null == m_spriteHandShowingSeq)
		{
			m_spriteHandShowingSeq = new Holoville.HOTween.Sequence();
			// Loop: fade in 0.3 s, hold 0.5 s, fade out 0.3 s, 1.1 s each cycle.
			m_spriteHandShowingSeq.Append(Holoville.HOTween.HOTween.To(SpriteHand,0.3f,
				new Holoville.HOTween.TweenParms().Prop("color",new Color(1,1,1,1))));
			m_spriteHandShowingSeq.Append(Holoville.HOTween.HOTween.To(SpriteHand,0.5f,
				new Holoville.HOTween.TweenParms().Prop("color",new Color(1,1,1,1))));//用來停滯的
			m_spriteHandShowingSeq.Append(Holoville.HOTween.HOTween.To(SpriteHand,0.3f,
				new Holoville.HOTween.TweenParms().Prop("color",new Color(1,1,1,0))));
			// -1 repeats the sequence with no end.
			m_spriteHandShowingSeq.loops = -1;
			m_spriteHandShowingSeq.Play();
		}
		else if(m_spriteHandShowingSeq.isPaused)
		{
			m_spriteHandShowingSeq.Play();
		}
	}
	
	public void HideHandClickPrompt()
	{
		CancelInvoke("DoShowHandClickPrompt");
		if(null != m_spriteHandShowingSeq)
			m_spriteHandShowingSeq.Pause();
		Holoville.HOTween.HOTween.Kill(SpriteHand);
		Holoville.HOTween.HOTween.To(SpriteHand,0.3f,
				new Holoville.HOTween.TweenParms().Prop("color",new Color(1,1,1,0))
				.OnComplete(delegate(Holoville.HOTween.TweenEvent te)
				{
					// Deactivated only after the fade-out ends.
					SpriteHand.gameObject.SetActive(false);
				}));
	}
}

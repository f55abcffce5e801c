/*
 * Shows a fading loading overlay while the game switches scenes. GotoScene puts the target key and
 * scene name in static fields and adds the loading scene; that scene's Start reads those fields.
 * Control then passes through a chain of timed Invokes: fade in, switch to a blank scene, load the
 * target asynchronously while polling every 0.1 s, wait out the minimum time, fade out and destroy
 * itself. DontDestroyOnLoad keeps the overlay alive across both scene loads until ReleaseSelf
 * runs.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour 
{
    private const float FADE_TIME = 0.50f;					// 恹林剖1
	
	/// <summary>
	/// Minimum seconds from the blank-scene switch to LoadComplete. For example, if the async load
	/// finishes after 0.3 s, LoadComplete waits another 0.7 s.
	/// </summary>
	private const float LOADING_MIN_TIME = 1.0f;			// 售磁妏僅妏僅胙1
	
	public GameObject SpriteBg;								// 奀郾篚1
	
	public UISprite SpriteLoading;							// 膘敩白鲳1
	public UISprite SpriteLogo;								// advTimeStat羅roKey1
	public UILabel LabelTips;								// Tip羅roKey1
	
	private AsyncOperation m_asyncLoading = null;			// 妏僅妏僅職价竘泹1
	private float m_startLoadingTime = 0.0f;				// 正ど妏僅絶保腕
	
	/// <summary>
	/// These fields are static so that Start on the newly added LoadingScene instance can read what
	/// GotoScene set. GotoScene must therefore run first.
	/// </summary>
	private static string ToSceneKey = string.Empty;
	private static string ToSceneName = string.Empty;
	
	// 総阨迷耽白楡鲘1
	public static void GotoScene(string toSceneKey)
	{
		// Keys starting with FriendScene use the Home template for tips and load the key itself as
		// the scene name. Other keys get "Scene" appended, so "Shop" loads "ShopScene".
		if(toSceneKey.StartsWith("FriendScene"))
		{
			ToSceneKey = "Home";
			ToSceneName = toSceneKey;
		}
		else
		{
			ToSceneKey = toSceneKey;
			ToSceneName = toSceneKey + "Scene";
		}
		
        Application.LoadLevelAdditive("LoadingScene");
	}
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);

		GameInfoTemplate chapter = GameInfoTemplate.Tem(ToSceneKey);
		UIAtlas atlas = Common.GetLoadingAndroidAtlas();
		
		// 汱念atlas艕
		SpriteBg.GetComponent<UISprite>().atlas = atlas;
		SpriteLoading.atlas = atlas;
        SpriteLogo.gameObject.SetActive(false);

		// 汱念tip仁丰艕
		string[] texts = chapter.LoadingTip.Split(new char[]{'$'});
		LabelTips.text = texts[WJUtils.RandomInt(texts.Length)];
		
		// 秔戳眻雛
		WJNGUITools.FadeInChildren(SpriteBg, FADE_TIME, false, false);
		
		Invoke("LoadNextScene", FADE_TIME);
	}
	
	// 眒价牓妏僅
	private void LoadNextScene()
	{
		m_startLoadingTime = Time.realtimeSinceStartup;
		
		// 眒价鈼笭斢千妏僅鑩
		Application.LoadLevel("LoadingBlankScene");
		
		Invoke("LoadNextSceneAsync", 0.1f);
	}
	
	// 眒价赶眀妏僅謘碰
	private void LoadNextSceneAsync()
	{
        Debug.Log("Start Load Scene Async.");
        m_asyncLoading = Application.LoadLevelAsync(ToSceneName);
		// CheckLoadProgress cancels this repeat once the operation reports isDone.
		InvokeRepeating("CheckLoadProgress", 0.1f, 0.1f);
	}
	
	// 妒录妏僅溍擞
	private void CheckLoadProgress()
	{
		if(m_asyncLoading.isDone)
		{
            Debug.Log("Loading Scene Async Done.");
			
			CancelInvoke("CheckLoadProgress");
			
			// 隔釶妏僅芰頣
			float spanTime = Time.realtimeSinceStartup - m_startLoadingTime;
			float remainTime = LOADING_MIN_TIME - spanTime;
			// A load slower than LOADING_MIN_TIME gives a negative value, which is clamped so
			// LoadComplete runs at once.
			if(remainTime < 0.0f)
			{
				remainTime = 0.0f;
			}
			
			Invoke("LoadComplete", remainTime);
		}
        else
        {
            Debug.Log("Loading Scene Async:" + m_asyncLoading.progress);
        }
	}
	
	// 妏僅俶觴
	private void LoadComplete()
	{
		// 嶰眻雛
		WJNGUITools.FadeOutChildren(SpriteBg, FADE_TIME, true, true);

		// 难瘜橞巤澑濉恁葯恧夛
		Invoke("ReleaseSelf", FADE_TIME + 0.1f);
	}
	
	// 橞巤聥悶白鮱楡
	private void ReleaseSelf()
	{
		// Runs FADE_TIME + 0.1 s after LoadComplete, so the fade-out has finished before the
		// overlay is destroyed.
		DestroyImmediate(gameObject, true);
	}
}

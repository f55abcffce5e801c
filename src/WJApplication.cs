using UnityEngine;

/// <summary>
/// The first scene's object. It is kept across scene loads and turns the engine's start and pause
/// messages into the application events a game overrides.
/// </summary>
public class WJApplication : MonoBehaviour {

	void Awake () {
		// Kept alive so Invoke calls made just before a level load still run after it.
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		OnApplicationStart ();
	}

	void OnApplicationPause (bool paused) {
		if (paused) {
			OnApplicationDidEnterBackground ();
		} else {
			OnApplicationWillEnterForeground ();
		}
	}

	/// <summary>
	/// Called once, when the game starts.
	/// </summary>
	public virtual void OnApplicationStart () {
	}

	/// <summary>
	/// Called when the application is paused (sent to the background).
	/// </summary>
	public virtual void OnApplicationDidEnterBackground () {
	}

	/// <summary>
	/// Called when the application resumes from the background.
	/// </summary>
	public virtual void OnApplicationWillEnterForeground () {
	}
}

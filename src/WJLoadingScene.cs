/*
 * Frees unused assets, runs garbage collection and then loads the scene in ToSceneName, if one is
 * set.
 */
using UnityEngine;

public class WJLoadingScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		if (ToSceneName != null) {
			Application.LoadLevel (ToSceneName);
			WJUtils.SharedInstance.HideSceneLoading (null);
		}
	}

	/// <summary>
	/// Static, so it must be set before this loading scene starts.
	/// </summary>
	public static string ToSceneName = null;
}

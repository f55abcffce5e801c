using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Native actions the game asks for by number.
/// </summary>
public enum ACTION_TYPE {
	TRY_TO_DISMISS_ACTIONCONTROLLER = 0,
	SHOW_FULL_SCREEN_ADS = 31,
}

/// <summary>
/// Shared helpers: objects, hit tests, NGUI units, files, and the calls to the phone's services.
/// </summary>
public static class WJUtils {

	/// <summary>
	/// The instance the native side talks to.
	/// </summary>
	public class Shared {
		/// <summary>
		/// Hides the native loading overlay; onHidden, if given, runs once it is gone.
		/// </summary>
		public void HideSceneLoading (Action onHidden) {
			Services.Device.HideSceneLoading ();
			if (onHidden != null) {
				onHidden ();
			}
		}
	}

	public static readonly Shared SharedInstance = new Shared ();

	#region Objects

	/// <summary>
	/// A random number from 0 to max - 1.
	/// </summary>
	public static int RandomInt (int max) {
		return UnityEngine.Random.Range (0, max);
	}

	/// <summary>
	/// The nearest object named name below parent (direct children first), active or not; null if none.
	/// </summary>
	public static GameObject FindGameObjectByName (GameObject parent, string name) {
		Queue<Transform> queue = new Queue<Transform> ();
		queue.Enqueue (parent.transform);
		while (queue.Count > 0) {
			foreach (Transform child in queue.Dequeue ()) {
				if (child.name == name) {
					return child.gameObject;
				}
				queue.Enqueue (child);
			}
		}
		return null;
	}

	/// <summary>
	/// The first object named name in the whole tree below go, depth first, active or not; null if none.
	/// </summary>
	public static GameObject FindGameObjectByNameInAllChildren (this GameObject go, string name) {
		foreach (Transform child in go.transform) {
			if (child.name == name) {
				return child.gameObject;
			}
			GameObject found = FindGameObjectByNameInAllChildren (child.gameObject, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Loads the prefab at a Resources path and makes a copy of it in the scene.
	/// </summary>
	public static GameObject InstantiatePrefab (string path) {
		return (GameObject)UnityEngine.Object.Instantiate (Resources.Load (path));
	}

	/// <summary>
	/// Reads a vector written as "(x, y, z)", the form of Vector3.ToString; the brackets may be left out.
	/// </summary>
	public static Vector3 ParseVector3String (string s) {
		string[] parts = s.Trim ().TrimStart ('(').TrimEnd (')').Split (',');
		return new Vector3 (float.Parse (parts [0], CultureInfo.InvariantCulture),
		                    float.Parse (parts [1], CultureInfo.InvariantCulture),
		                    float.Parse (parts [2], CultureInfo.InvariantCulture));
	}

	#endregion

	#region Hit tests

	/// <summary>
	/// Whether the ray through screenPoint from Camera.main hits go's collider (or, with
	/// includeChildren, a collider below it). Objects in front of go do not block it.
	/// </summary>
	public static bool IsScreenPointHitGameObject (Vector3 screenPoint, GameObject go, bool includeChildren = false) {
		RaycastHit hit;
		return IsScreenPointHitGameObject (screenPoint, go, Camera.main, out hit, includeChildren);
	}

	public static bool IsScreenPointHitGameObject (Vector3 screenPoint, GameObject go, Camera camera) {
		RaycastHit hit;
		return IsScreenPointHitGameObject (screenPoint, go, camera, out hit, false);
	}

	/// <summary>
	/// As above; hit gets the nearest point hit.
	/// </summary>
	public static bool IsScreenPointHitGameObject (Vector3 screenPoint, GameObject go, out RaycastHit hit, bool includeChildren = false) {
		return IsScreenPointHitGameObject (screenPoint, go, Camera.main, out hit, includeChildren);
	}

	static bool IsScreenPointHitGameObject (Vector3 screenPoint, GameObject go, Camera camera, out RaycastHit hit, bool includeChildren) {
		hit = new RaycastHit ();
		if (go == null || camera == null) {
			return false;
		}
		bool isHit = false;
		// Every hit along the ray is looked at, so whatever lies in front of go does not hide it.
		foreach (RaycastHit h in Physics.RaycastAll (camera.ScreenPointToRay (screenPoint))) {
			Transform t = h.collider.transform;
			while (includeChildren && t != null && t != go.transform) {
				t = t.parent;
			}
			if (t == go.transform && (!isHit || h.distance < hit.distance)) {
				hit = h;
				isHit = true;
			}
		}
		return isHit;
	}

	/// <summary>
	/// Whether a world point lies over go as Camera.main sees it (depth is not compared).
	/// </summary>
	public static bool IsWorldPointHitGameObject (Vector3 worldPoint, GameObject go, bool includeChildren = false) {
		Camera camera = Camera.main;
		if (camera == null) {
			return false;
		}
		return IsScreenPointHitGameObject (camera.WorldToScreenPoint (worldPoint), go, includeChildren);
	}

	#endregion

	#region NGUI units

	// NGUI units per screen pixel, from the UI root ("UI Root"); 1 when there is none.
	static float PixelSizeAdjustment () {
		GameObject go = GameObject.Find ("UI Root");
		UIRoot root = go != null ? go.GetComponent<UIRoot> () : null;
		return root != null ? root.pixelSizeAdjustment : 1f;
	}

	public static Vector2 Pixel2Ngui (Vector2 pixel) {
		return pixel * PixelSizeAdjustment ();
	}

	public static float Ngui2Pixel (float ngui) {
		return ngui / PixelSizeAdjustment ();
	}

	#endregion

	#region Files

	/// <summary>
	/// The folder for the game's own files (persistentDataPath, then subPath), created if missing,
	/// with a trailing '/'.
	/// </summary>
	public static string GetWritableFolderPath (string subPath) {
		return MakeFolder (Application.persistentDataPath, subPath);
	}

	/// <summary>
	/// The caches folder (temporaryCachePath, then subPath), created if missing, with a trailing '/'.
	/// </summary>
	public static string GetCachesFolderPath (string subPath) {
		return MakeFolder (Application.temporaryCachePath, subPath);
	}

	static string MakeFolder (string root, string subPath) {
		string path = Path.Combine (root, subPath ?? string.Empty);
		Directory.CreateDirectory (path);
		return path.TrimEnd ('/', Path.DirectorySeparatorChar) + "/";
	}

	public static string ReadStreamingAssetsFileAllText (string path) {
		return File.ReadAllText (Path.Combine (Application.streamingAssetsPath, path));
	}

	/// <summary>
	/// A plist under StreamingAssets whose root is a dictionary.
	/// </summary>
	public static Dictionary<string, object> ReadStreamingAssetsPlist (string path) {
		return (Dictionary<string, object>)PlistCS.Plist.readPlist (Path.Combine (Application.streamingAssetsPath, path));
	}

	/// <summary>
	/// Follows the keys through nested dictionaries and gives the value found as text; null when a
	/// key is missing.
	/// </summary>
	public static string ReadDictStringByKeys (Dictionary<string, object> dict, params string[] keys) {
		object value = dict;
		foreach (string key in keys) {
			Dictionary<string, object> d = value as Dictionary<string, object>;
			if (d == null || !d.TryGetValue (key, out value)) {
				return null;
			}
		}
		return value == null ? null : Convert.ToString (value, CultureInfo.InvariantCulture);
	}

	public static string GetThisAppVerName () {
		return Services.Device.VersionName;
	}

	#endregion

	#region Screen capture

	public static Texture2D CaptureScreen (bool saveToAlbum) {
		return Services.Device.CaptureScreen (saveToAlbum);
	}

	/// <summary>
	/// Shows the watermark so the next capture includes it.
	/// </summary>
	public static void AppendWatermarkBegin (GameObject watermark) {
		watermark.SetActive (true);
	}

	/// <summary>
	/// Captures the screen with the watermark on it, then hides the watermark again.
	/// </summary>
	public static Texture2D AppendWatermark (GameObject watermark) {
		Texture2D texture = CaptureScreen (false);
		watermark.SetActive (false);
		return texture;
	}

	#endregion

	#region Phone services

	public static void CallAction_Void (ACTION_TYPE action, string param) {
		CallAction_Void ((int)action, param);
	}

	public static void CallAction_Void (int action, string param) {
		if (action == (int)ACTION_TYPE.SHOW_FULL_SCREEN_ADS) {
			Services.Ads.RequestFullScreen (param);
		} else {
			Services.Device.CallAction (action, param);
		}
	}

	/// <summary>
	/// Shows the banner; negative x and y place it by side (-1 top or left, -2 bottom or centre).
	/// </summary>
	public static void ShowAds (string adUnitId, char adSize, int x, int y) {
		Services.Ads.ShowBanner (adUnitId, adSize, x, y);
	}

	public static void HideAds () {
		Services.Ads.HideBanner ();
	}

	public static bool IsAdsRemoved () {
		return Services.Ads.IsRemoved;
	}

	public static bool IsAdsReallyVisible () {
		return Services.Ads.IsBannerVisible;
	}

	/// <summary>
	/// The banner's size on screen in pixels.
	/// </summary>
	public static Vector2 GetAdsRealSize (char adSize) {
		return Services.Ads.GetBannerSize (adSize);
	}

	public static void PrepareAdsFullScreen (string adUnitId) {
		Services.Ads.PrepareFullScreen (adUnitId);
	}

	/// <summary>
	/// Whether iapId is bought ("any": any product), or unlockAllId when one is given.
	/// </summary>
	public static bool IsInAppPurchased (string iapId, string unlockAllId) {
		return Services.Billing.IsPurchased (iapId) || (unlockAllId != null && Services.Billing.IsPurchased (unlockAllId));
	}

	/// <summary>
	/// Asks the store to buy iapId; onDone gets whether it was bought.
	/// </summary>
	public static void PurchaseInApp (string iapId, Action<bool> onDone) {
		Services.Billing.Purchase (iapId, onDone);
	}

	public static void GameCenterLogin () {
		Services.GameCenter.Login ();
	}

	public static void GameCenterShowLeaderBoard () {
		Services.GameCenter.ShowLeaderBoard ();
	}

	public static void GameCenterSubmitScore (long score, string leaderboardId) {
		Services.GameCenter.SubmitScore (score, leaderboardId);
	}

	public static void GameCenterSubmitAchievement (float percent, string achievementId) {
		Services.GameCenter.SubmitAchievement (percent, achievementId);
	}

	public static void CheckRatingOnStartup (string title, string message, string url, bool showNow) {
		Services.Prompts.CheckRatingOnStartup (title, message, url, showNow);
	}

	public static void PromptForRating (string title, string message, string url) {
		Services.Prompts.PromptForRating (title, message, url);
	}

	public static void UpdateMoreGameData (string marketId) {
		Services.Prompts.UpdateMoreGameData (marketId);
	}

	public static void ShowMoreGameButton (int X, int Y, int btnWidthDp, int btnHeightDp, string storeId, string storeAdUrl, char storeManual) {
		Services.Prompts.ShowMoreGameButton (X, Y, btnWidthDp, btnHeightDp, storeId, storeAdUrl, storeManual);
	}

	public static void HideMoreGameButton () {
		Services.Prompts.HideMoreGameButton ();
	}

	public static void ShowMoreGameDialog (string appId, string url) {
		Services.Prompts.ShowMoreGameDialog (appId, url);
	}

	public static void ShowForParentDialog (string storeId, string url) {
		Services.Prompts.ShowForParentDialog (storeId, url);
	}

	public static void UmengEvent (string eventId, string label = null) {
		Services.Analytics.Event (eventId, label);
	}

	public static void OpenURL (string url) {
		Services.Links.OpenURL (url);
	}

	/// <summary>
	/// mail is "address|subject".
	/// </summary>
	public static void SendEMail (string mail) {
		Services.Links.SendMail (mail);
	}

	#endregion
}

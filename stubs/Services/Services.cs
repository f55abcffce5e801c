// Stand-in for the phone's other services (Game Center sign-in and leader boards, rating and
// more-games prompts, analytics, mail, URLs, the native loading overlay, screen capture): a plain
// stand-in, they are phone services and are not rebuilt. Prompts do nothing; analytics events,
// opened URLs and mails are logged and kept for tests to read.
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
	public static class GameCenter
	{
		public static void Login() { }
		public static void ShowLeaderBoard() { }
		public static void SubmitScore(long score, string leaderboardId) { }
		public static void SubmitAchievement(float percent, string achievementId) { }
	}

	public static class Prompts
	{
		public static void CheckRatingOnStartup(string title, string message, string url, bool showNow) { }
		public static void PromptForRating(string title, string message, string url) { }
		public static void UpdateMoreGameData(string marketId) { }
		public static void ShowMoreGameButton(int x, int y, int widthDp, int heightDp, string storeId, string storeAdUrl, char storeManual) { }
		public static void HideMoreGameButton() { }
		public static void ShowMoreGameDialog(string appId, string url) { }
		public static void ShowForParentDialog(string storeId, string url) { }
	}

	public static class Analytics
	{
		/// <summary>
		/// Every event as "id" or "id:label", in order.
		/// </summary>
		public static readonly List<string> Events = new List<string>();

		public static void Event(string eventId, string label)
		{
			string e = label == null ? eventId : eventId + ":" + label;
			Events.Add(e);
			Debug.Log("analytics event " + e);
		}
	}

	public static class Links
	{
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> Mails = new List<string>();

		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Debug.Log("open url " + url);
		}

		/// <summary>
		/// mail is "address|subject".
		/// </summary>
		public static void SendMail(string mail)
		{
			Mails.Add(mail);
			Debug.Log("send mail " + mail);
		}
	}

	public static class Device
	{
		public static string VersionName { get { return "1.0"; } }

		/// <summary>
		/// A native action the game names by number; nothing runs here.
		/// </summary>
		public static void CallAction(int action, string param)
		{
			Debug.Log("native action " + action);
		}

		// The native loading overlay is never shown.
		public static void HideSceneLoading() { }

		/// <summary>
		/// A blank picture of the screen's size.
		/// </summary>
		public static Texture2D CaptureScreen(bool saveToAlbum)
		{
			return new Texture2D(Screen.width, Screen.height);
		}
	}
}

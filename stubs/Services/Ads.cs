// Stand-in for the phone's ad services (banner and full-screen ads): a plain stand-in, ads are a
// phone service and are not rebuilt. No banner is ever shown; full-screen ad requests are logged.
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
	public static class Ads
	{
		/// <summary>
		/// Every full-screen ad request, in order, for tests to read.
		/// </summary>
		public static readonly List<string> FullScreenRequests = new List<string>();

		static string s_fullScreenUnitId = string.Empty;

		// The banner is never shown, so showing and hiding it change nothing.
		public static void ShowBanner(string unitId, char size, int x, int y) { }
		public static void HideBanner() { }
		public static bool IsBannerVisible { get { return false; } }
		public static Vector2 GetBannerSize(char size) { return Vector2.zero; }

		/// <summary>
		/// Ads go away once anything has been bought.
		/// </summary>
		public static bool IsRemoved { get { return Billing.IsPurchased("any"); } }

		public static void PrepareFullScreen(string unitId)
		{
			s_fullScreenUnitId = unitId;
		}

		public static void RequestFullScreen(string param)
		{
			string request = s_fullScreenUnitId + (string.IsNullOrEmpty(param) ? string.Empty : " " + param);
			FullScreenRequests.Add(request);
			Debug.Log("full-screen ad requested (" + request + "), none shown");
		}
	}
}

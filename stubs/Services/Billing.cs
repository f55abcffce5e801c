// Stand-in for the phone's billing service (in-app purchases): a plain stand-in, billing is a
// phone service and is not rebuilt. Every product answers unpaid and every purchase request ends
// not bought; only a test may mark a product bought.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
	public static class Billing
	{
		static readonly HashSet<string> s_purchased = new HashSet<string>();

		/// <summary>
		/// "any" asks whether any product at all has been bought.
		/// </summary>
		public static bool IsPurchased(string productId)
		{
			if (productId == "any")
				return s_purchased.Count > 0;
			return productId != null && s_purchased.Contains(productId);
		}

		/// <summary>
		/// The request ends at once as cancelled: onDone gets false.
		/// </summary>
		public static void Purchase(string productId, Action<bool> onDone)
		{
			Debug.Log("purchase requested " + productId + ": not bought");
			if (onDone != null)
				onDone(false);
		}

		/// <summary>
		/// For tests only: marks a product bought. Nothing in the game or the start calls this.
		/// </summary>
		public static void MarkPurchasedForTest(string productId)
		{
			s_purchased.Add(productId);
		}
	}
}

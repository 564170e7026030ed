// Stand-in for Prime31's GoogleIAB (Google Play In-App Billing plugin): a plain store that answers
// through GoogleIABManager's events, on the main thread in the next frame. Billing is supported;
// the inventory query lists every SKU asked for, with a price, and the purchases not yet consumed.
// A purchase answers unpaid (the user cancelled), unless a test has called PayForTests(true): then
// it succeeds with a purchase (order id, token) that stays owned until it is consumed.

using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		private const string PRICE = "$0.99";

		private static bool s_Pays;
		private static int s_OrderNo;
		private static readonly Dictionary<string, GooglePurchase> s_Owned = new Dictionary<string, GooglePurchase>();

		/// <summary>
		/// A test's own switch: purchases succeed while it is on. Nothing in the game calls it.
		/// </summary>
		public static void PayForTests(bool pays)
		{
			s_Pays = pays;
			s_Owned.Clear();
		}

		public static void init(string publicKey)
		{
			Engine.Post(GoogleIABManager.RaiseBillingSupported);
		}

		public static void enableLogging(bool shouldEnable)
		{
		}

		public static void queryInventory(string[] skus)
		{
			List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
			{
				skuInfos.Add(new GoogleSkuInfo { productId = sku, price = PRICE });
			}
			List<GooglePurchase> purchases = new List<GooglePurchase>(s_Owned.Values);
			Engine.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, skuInfos));
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (!s_Pays)
			{
				Engine.Post(() => GoogleIABManager.RaisePurchaseFailed("User canceled.", GoogleIABManager.BILLING_USER_CANCELED));
				return;
			}

			s_OrderNo++;
			GooglePurchase purchase = new GooglePurchase
			{
				packageName = Application.identifier,
				orderId = "GPA.0000-0000-0000-" + s_OrderNo.ToString("D5"),
				productId = sku,
				developerPayload = developerPayload,
				purchaseTime = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
				purchaseState = GooglePurchase.GooglePurchaseState.Purchased,
				purchaseToken = "token-" + s_OrderNo
			};
			s_Owned[sku] = purchase;
			Engine.Post(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase;
			if (s_Owned.TryGetValue(sku, out purchase))
			{
				s_Owned.Remove(sku);
				Engine.Post(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase));
			}
			else
			{
				Engine.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned."));
			}
		}
	}
}

// Stand-in for Prime31's GoogleIAB (Google Play In-App Billing plugin): there is no store here, so
// it answers unpaid through GoogleIABManager's events, on the main thread in the next frame:
// billing not supported, nothing owned, every purchase and consume fails.

using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		private const string NO_STORE = "Google Play billing is not available.";

		public static void init(string publicKey)
		{
			Engine.Post(() => GoogleIABManager.RaiseBillingNotSupported(NO_STORE));
		}

		public static void enableLogging(bool shouldEnable)
		{
		}

		public static void queryInventory(string[] skus)
		{
			Engine.Post(GoogleIABManager.RaiseQueryInventorySucceeded);
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			Engine.Post(() => GoogleIABManager.RaisePurchaseFailed(NO_STORE, GoogleIABManager.BILLING_UNAVAILABLE));
		}

		public static void consumeProduct(string sku)
		{
			Engine.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed(NO_STORE));
		}
	}
}

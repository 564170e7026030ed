// Stand-in for Prime31's GoogleIABManager (Google Play In-App Billing plugin): the billing events
// the project subscribes to. GoogleIAB raises them.

using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIABManager
	{
		/// <summary>
		/// Response code of a purchase that fails because there is no billing service.
		/// </summary>
		internal const int BILLING_UNAVAILABLE = 3;

		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void RaiseBillingNotSupported(string error)
		{
			if (billingNotSupportedEvent != null)
			{
				billingNotSupportedEvent(error);
			}
		}

		internal static void RaiseQueryInventorySucceeded()
		{
			if (queryInventorySucceededEvent != null)
			{
				queryInventorySucceededEvent(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
			}
		}

		internal static void RaisePurchaseFailed(string error, int response)
		{
			if (purchaseFailedEvent != null)
			{
				purchaseFailedEvent(error, response);
			}
		}

		internal static void RaiseConsumePurchaseFailed(string error)
		{
			if (consumePurchaseFailedEvent != null)
			{
				consumePurchaseFailedEvent(error);
			}
		}
	}
}

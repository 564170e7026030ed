// Stand-in for Prime31's GooglePurchase (Google Play In-App Billing plugin): one purchase as the
// store reports it.

using System;

namespace Prime31
{
	[Serializable]
	public class GooglePurchase
	{
		public enum GooglePurchaseState
		{
			Purchased,
			Canceled,
			Refunded
		}

		public string packageName { get; set; }
		public string orderId { get; set; }
		public string productId { get; set; }
		public string developerPayload { get; set; }
		public long purchaseTime { get; set; }
		public GooglePurchaseState purchaseState { get; set; }
		public string purchaseToken { get; set; }
	}
}

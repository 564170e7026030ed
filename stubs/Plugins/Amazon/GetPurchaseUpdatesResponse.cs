// Stand-in for the Amazon In-App Purchasing plugin's GetPurchaseUpdatesResponse
// (com.amazon.device.iap.cpt): the receipts of what the user owns.

using System.Collections.Generic;

namespace com.amazon.device.iap.cpt
{
	public class GetPurchaseUpdatesResponse
	{
		public GetPurchaseUpdatesResponse()
		{
			Receipts = new List<PurchaseReceipt>();
		}

		public string Status { get; set; }
		public AmazonUserData AmazonUserData { get; set; }
		public List<PurchaseReceipt> Receipts { get; set; }
	}
}

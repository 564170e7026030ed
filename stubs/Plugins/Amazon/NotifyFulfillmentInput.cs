// Stand-in for the Amazon In-App Purchasing plugin's NotifyFulfillmentInput
// (com.amazon.device.iap.cpt).

namespace com.amazon.device.iap.cpt
{
	public class NotifyFulfillmentInput
	{
		public string ReceiptId { get; set; }
		public string FulfillmentResult { get; set; }
	}
}

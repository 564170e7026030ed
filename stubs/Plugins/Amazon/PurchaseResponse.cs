// Stand-in for the Amazon In-App Purchasing plugin's PurchaseResponse (com.amazon.device.iap.cpt):
// Status is "SUCCESSFUL", "FAILED", "NOT_SUPPORTED"...

namespace com.amazon.device.iap.cpt
{
	public class PurchaseResponse
	{
		public string Status { get; set; }
		public AmazonUserData AmazonUserData { get; set; }
		public PurchaseReceipt PurchaseReceipt { get; set; }
	}
}

// Stand-in for the Amazon In-App Purchasing plugin's PurchaseReceipt (com.amazon.device.iap.cpt).

namespace com.amazon.device.iap.cpt
{
	public class PurchaseReceipt
	{
		public string ReceiptId { get; set; }
		public string Sku { get; set; }
		public long PurchaseDate { get; set; }
	}
}

// Stand-in for the Amazon In-App Purchasing plugin's SkuInput (com.amazon.device.iap.cpt).

namespace com.amazon.device.iap.cpt
{
	public class SkuInput
	{
		public string Sku { get; set; }
	}
}

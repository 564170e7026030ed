// Stand-in for the Amazon In-App Purchasing plugin's PurchaseResponseDelegate (com.amazon.device.iap.cpt): the
// listener of a PurchaseResponse.

namespace com.amazon.device.iap.cpt
{
	public delegate void PurchaseResponseDelegate(PurchaseResponse eventName);
}

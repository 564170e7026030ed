// Stand-in for the Amazon In-App Purchasing plugin's GetPurchaseUpdatesResponseDelegate (com.amazon.device.iap.cpt): the
// listener of a GetPurchaseUpdatesResponse.

namespace com.amazon.device.iap.cpt
{
	public delegate void GetPurchaseUpdatesResponseDelegate(GetPurchaseUpdatesResponse eventName);
}

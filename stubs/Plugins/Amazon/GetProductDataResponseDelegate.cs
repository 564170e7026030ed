// Stand-in for the Amazon In-App Purchasing plugin's GetProductDataResponseDelegate (com.amazon.device.iap.cpt): the
// listener of a GetProductDataResponse.

namespace com.amazon.device.iap.cpt
{
	public delegate void GetProductDataResponseDelegate(GetProductDataResponse eventName);
}

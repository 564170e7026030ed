// Stand-in for the Amazon In-App Purchasing plugin's GetUserDataResponseDelegate (com.amazon.device.iap.cpt): the
// listener of a GetUserDataResponse.

namespace com.amazon.device.iap.cpt
{
	public delegate void GetUserDataResponseDelegate(GetUserDataResponse eventName);
}

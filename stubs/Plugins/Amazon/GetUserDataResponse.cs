// Stand-in for the Amazon In-App Purchasing plugin's GetUserDataResponse
// (com.amazon.device.iap.cpt). The project reads none of its members; it is never sent.

namespace com.amazon.device.iap.cpt
{
	public class GetUserDataResponse
	{
	}
}

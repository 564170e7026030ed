// Stand-in for the Amazon In-App Purchasing plugin's GetProductDataResponse
// (com.amazon.device.iap.cpt). The project reads none of its members; it is never sent.

namespace com.amazon.device.iap.cpt
{
	public class GetProductDataResponse
	{
	}
}

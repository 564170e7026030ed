// Stand-in for the Amazon In-App Purchasing plugin's IAmazonIapV2 (com.amazon.device.iap.cpt): the
// calls and response listeners the project uses.

namespace com.amazon.device.iap.cpt
{
	public interface IAmazonIapV2
	{
		void Purchase(SkuInput skuInput);
		void GetPurchaseUpdates(ResetInput resetInput);
		void NotifyFulfillment(NotifyFulfillmentInput notifyFulfillmentInput);
		void AddGetUserDataResponseListener(GetUserDataResponseDelegate responseDelegate);
		void AddPurchaseResponseListener(PurchaseResponseDelegate responseDelegate);
		void AddGetProductDataResponseListener(GetProductDataResponseDelegate responseDelegate);
		void AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate responseDelegate);
	}
}

// Stand-in for the Amazon In-App Purchasing plugin's AmazonIapV2Impl (com.amazon.device.iap.cpt):
// there is no Amazon store here, so it answers unpaid, on the main thread in the next frame: every
// purchase FAILED, no purchase updates (nothing owned).

using UnityEngine;

namespace com.amazon.device.iap.cpt
{
	public class AmazonIapV2Impl : IAmazonIapV2
	{
		private static readonly AmazonIapV2Impl s_Instance = new AmazonIapV2Impl();

		private PurchaseResponseDelegate m_PurchaseListeners;
		private GetPurchaseUpdatesResponseDelegate m_PurchaseUpdatesListeners;

		public static IAmazonIapV2 Instance
		{
			get { return s_Instance; }
		}

		public void Purchase(SkuInput skuInput)
		{
			PurchaseResponse response = new PurchaseResponse();
			response.AmazonUserData = new AmazonUserData();
			response.Status = "FAILED";
			Engine.Post(() =>
			{
				if (m_PurchaseListeners != null)
				{
					m_PurchaseListeners(response);
				}
			});
		}

		public void GetPurchaseUpdates(ResetInput resetInput)
		{
			GetPurchaseUpdatesResponse response = new GetPurchaseUpdatesResponse();
			response.AmazonUserData = new AmazonUserData();
			response.Status = "SUCCESSFUL";
			Engine.Post(() =>
			{
				if (m_PurchaseUpdatesListeners != null)
				{
					m_PurchaseUpdatesListeners(response);
				}
			});
		}

		public void NotifyFulfillment(NotifyFulfillmentInput notifyFulfillmentInput)
		{
		}

		public void AddGetUserDataResponseListener(GetUserDataResponseDelegate responseDelegate)
		{
		}

		public void AddPurchaseResponseListener(PurchaseResponseDelegate responseDelegate)
		{
			m_PurchaseListeners += responseDelegate;
		}

		public void AddGetProductDataResponseListener(GetProductDataResponseDelegate responseDelegate)
		{
		}

		public void AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate responseDelegate)
		{
			m_PurchaseUpdatesListeners += responseDelegate;
		}
	}
}

/*
 * Handles Facebook in-app purchases through the Facebook Unity SDK. Purchase pays by product ID
 * through FB.Canvas, QueryInventory reads /app/purchases from the Graph API, and Consume posts to
 * the token's consume edge. Callbacks for purchase and consume are kept in fields, so a new call
 * before the previous reply replaces them.
 */
using UnityEngine;
using System;
using Facebook.Unity;

[AddComponentMenu("Project/Global/Managers/FacebookInApp/GameroomFacebookInAppManager")]
public class GameroomFacebookInAppManager : MonoBehaviour, IFacebookInAppManager
{
	Action<FBIapData.IPurchaseData> m_PurchaseSuccessCallBack = null;
	Action<string> m_PurchaseFailedCallBack = null;

	Action<bool> m_ConsumeResultCallBack = null;

	public void Purchase(string itemID, string devPayload, Action<FBIapData.IPurchaseData> succeededCallBack, Action<string> failedCallBack)
	{
		m_PurchaseSuccessCallBack = succeededCallBack;
		m_PurchaseFailedCallBack = failedCallBack;

		FB.Canvas.PayWithProductId(itemID, "purchaseiap", devPayload, null, PurchaseCallBack);
	}

	void PurchaseCallBack(IPayResult payResult)
	{
		// The raw JSON reply is parsed first; the purchase fails if it was cancelled or error_code
		// is anything but "0", and the failure callback receives payResult.Error.
		FBIapData.PurchaseData purchaseData = JsonUtility.FromJson<FBIapData.PurchaseData>(payResult.RawResult);

		// 실패(혹은 취소, 결제 서버 실패)
		if (payResult.Cancelled || purchaseData.error_code != "0")
		{
			if (m_PurchaseFailedCallBack != null)
			{
				m_PurchaseFailedCallBack(payResult.Error);
				m_PurchaseFailedCallBack = null;
			}
		}
		// 성공
		else
		{
			if (m_PurchaseSuccessCallBack != null)
			{
				m_PurchaseSuccessCallBack(purchaseData);
				// Only the callback for the branch taken is cleared; the other stays until the
				// next Purchase overwrites it.
				m_PurchaseSuccessCallBack = null;
			}
		}
	}

	public void QueryInventory(Action<FBIapData.PurchaseLog> succeededCallBack)
	{
		FB.API("/app/purchases", HttpMethod.GET, (IGraphResult result) =>
		{
			// This callback is captured by the lambda rather than stored in a field, so each query
			// keeps its own callback.
			FBIapData.PurchaseLog purchaseLogData = JsonUtility.FromJson<FBIapData.PurchaseLog>(result.RawResult);
			if (succeededCallBack != null)
				succeededCallBack(purchaseLogData);
		});
	}

	public void Consume(string purchaseToken, Action<bool> succeededCallBack)
	{
		m_ConsumeResultCallBack = succeededCallBack;

		FB.API(string.Format("/{0}/consume", purchaseToken), HttpMethod.POST, ConsumeCallBack);
	}

	void ConsumeCallBack(IGraphResult result)
	{
		// Reports true whatever the Graph result holds, and the field is not cleared afterwards.
		if (m_ConsumeResultCallBack != null)
			m_ConsumeResultCallBack(true);
	}
}

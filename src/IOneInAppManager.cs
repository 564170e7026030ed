/*
 * Interface for OneStore purchases. Each call reports either to a success callback with the IAP
 * response (Purchase also passes the receipt verification result) or to a failure callback with an
 * IapError.Error.
 */
using System;

/// <summary>
/// In-app purchases through the OneStore market.
/// </summary>
public interface IOneInAppManager
{
	void Init();
	void Purchase(string itemID, string itemName, string developerPayload, Action<IapResponse.Response, IapVerifyReceipt.VerifyReceipt> succeededCallBack, Action<IapError.Error> failedCallBack);
	void QueryInventory(Action<IapResponse.Response> succeededCallBack, Action<IapError.Error> failedCallBack);
	void Consume(string productId, Action<IapResponse.Response> succeededCallBack, Action<IapError.Error> failedCallBack);
}

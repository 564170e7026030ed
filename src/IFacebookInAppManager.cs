/// <summary>
/// Facebook in-app purchase contract: purchase with a payload, query the purchase log, and consume
/// by purchase token, all through callbacks.
/// </summary>
public interface IFacebookInAppManager
{
	void Purchase(string itemID, string devPayload, System.Action<FBIapData.IPurchaseData> succeededCallBack, System.Action<string> failedCallBack);
	void QueryInventory(System.Action<FBIapData.PurchaseLog> succeededCallBack);
	void Consume(string purchaseToken, System.Action<bool> succeededCallBack);
}

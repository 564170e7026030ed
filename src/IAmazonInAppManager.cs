/// <summary>
/// Amazon in-app billing contract: query inventory, buy a SKU with success or failure callbacks,
/// and consume by receipt ID.
/// </summary>
public interface IAmazonInAppManager
{
	void Init();
	void QueryInventory(System.Action<AmazonIapData> queryInventoryCallBack);
	void Purchase(string sku, System.Action<AmazonIapData> succeededCallBack, System.Action<string> failedCallBack);
	void Consume(string receiptID, System.Action consumeCallBack);
}

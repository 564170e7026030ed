/// <summary>
/// Callback data for an Amazon in-app purchase: result code and purchase data.
/// </summary>
public class BuyAmazonInAppItemCBData : CommonCBData {
    public int BuyItemResCode;
    public AmazonIapData PurchaseData;
}

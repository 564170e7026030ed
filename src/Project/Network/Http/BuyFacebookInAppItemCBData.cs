/// <summary>
/// Callback data for a Facebook in-app purchase: result code and purchase data.
/// </summary>
public class BuyFacebookInAppItemCBData : CommonCBData {
    public int BuyItemResCode;
    public FBIapData.IPurchaseData PurchaseData;
}

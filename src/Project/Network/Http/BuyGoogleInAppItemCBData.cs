/// <summary>
/// Callback data for a Google purchase: result code and Prime31 purchase.
/// </summary>
public class BuyGoogleInAppItemCBData : CommonCBData {
    public int BuyItemResCode;
    public Prime31.GooglePurchase PurchaseData;
}

/// <summary>
/// Callback data for an Apple purchase: result code and StoreKit transaction.
/// </summary>
public class BuyAppleInAppItemCBData : CommonCBData {
    public int BuyItemResCode;
    public Prime31.StoreKitTransaction TransactionData;
}

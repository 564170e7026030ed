/// <summary>
/// Callback data for buying a list of shop items: only its result code.
/// </summary>
public class BuyShopItemListCBData : CommonCBData {
    public int BuyItemResCode;
}

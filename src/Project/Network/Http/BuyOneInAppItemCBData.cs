/// <summary>
/// Callback data for buying one in-app item: product id and result code.
/// </summary>
public class BuyOneInAppItemCBData : CommonCBData {
    public string ProductId;
    public int BuyItemResCode;
}

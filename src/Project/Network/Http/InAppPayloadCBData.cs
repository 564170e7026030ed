/// <summary>
/// In-app payload reply: the diamond count, an item-purchase flag and the payload string.
/// </summary>
public class InAppPayloadCBData : CommonCBData {
    public int BuyDiamondCount;
    public bool IsBuyItem;
    public string Payload;
}

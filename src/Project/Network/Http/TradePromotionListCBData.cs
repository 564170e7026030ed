/// <summary>
/// Trade promotion list reply: CountPerPage and TradePromotionCount beside the common ResCode.
/// </summary>
public class TradePromotionListCBData : CommonCBData {
    public int CountPerPage;
    public long TradePromotionCount;
}

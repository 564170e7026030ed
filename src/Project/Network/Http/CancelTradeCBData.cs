/// <summary>
/// Reply to cancelling a trade: CancelResCode and the TradePreferPoint value.
/// </summary>
public class CancelTradeCBData : CommonCBData {
    public int CancelResCode;
    public int TradePreferPoint;
}

/// <summary>
/// Trade request reply: TradeResCode and TradePreferPoint, with no gold count.
/// </summary>
public class RequestTradeCBData : CommonCBData {
    public int TradeResCode;
    public int TradePreferPoint;
}

/// <summary>
/// Quick sale reply: TradeResCode, TradeGoldCount as a double, and TradePreferPoint.
/// </summary>
public class QuickSaleTradeCBData : CommonCBData {
    public int TradeResCode;
    public double TradeGoldCount;
    public int TradePreferPoint;
}

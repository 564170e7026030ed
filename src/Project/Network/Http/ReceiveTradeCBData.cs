/// <summary>
/// Same three fields as QuickSaleTradeCBData: result code, double gold, TradePreferPoint.
/// </summary>
public class ReceiveTradeCBData : CommonCBData {
    public int TradeResCode;
    public double TradeGoldCount;
    public int TradePreferPoint;
}

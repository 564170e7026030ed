/// <summary>
/// Reply to an immediate trade, with its TradeResCode.
/// </summary>
public class ImmediateTradeCBData : CommonCBData {
    public int TradeResCode;
}

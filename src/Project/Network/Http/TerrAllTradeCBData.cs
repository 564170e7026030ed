/// <summary>
/// Reply data for the all-territory trade: ResCode plus its own AllTradeResCode.
/// </summary>
public class TerrAllTradeCBData : CommonCBData {
    public int AllTradeResCode;
}

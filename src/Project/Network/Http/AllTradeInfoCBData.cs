/// <summary>
/// Callback data holding the territory total and the all-trade count.
/// </summary>
public class AllTradeInfoCBData : CommonCBData {
    public int TerritoryTotalCount;
    public int AllTradeCount;
}

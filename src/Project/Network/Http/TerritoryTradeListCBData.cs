/// <summary>
/// Trade list reply carrying only the common ResCode.
/// </summary>
public class TerritoryTradeListCBData : CommonCBData {
}

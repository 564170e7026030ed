/// <summary>
/// Trade status list reply carrying only the common ResCode.
/// </summary>
public class TerrTradeStatusListCBData : CommonCBData {
}

/// <summary>
/// Territory info reply carrying only the common ResCode.
/// </summary>
public class TerritoryInfoCBData : CommonCBData {
}

/// <summary>
/// Territory refresh reply carrying only the common ResCode.
/// </summary>
public class TerritoryInfoRefreshCBData : CommonCBData {
}

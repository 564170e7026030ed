/// <summary>
/// Report reply carrying only the common ResCode.
/// </summary>
public class TerritoryReportCBData : CommonCBData {
}

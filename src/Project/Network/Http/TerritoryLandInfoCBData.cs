/// <summary>
/// Land info reply carrying only the common ResCode.
/// </summary>
public class TerritoryLandInfoCBData : CommonCBData {
}

/// <summary>
/// Tech research reply carrying only the common ResCode.
/// </summary>
public class TerritoryTechInfoCBData : CommonCBData {
}

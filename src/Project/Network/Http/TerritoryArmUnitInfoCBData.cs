/// <summary>
/// Arm unit drill reply carrying only the common ResCode.
/// </summary>
public class TerritoryArmUnitInfoCBData : CommonCBData {
}

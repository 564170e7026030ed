/// <summary>
/// Drill reply carrying DrillResCode beside the common ResCode.
/// </summary>
public class StartArmUnitDrillCBData : CommonCBData {
    public int DrillResCode;
}

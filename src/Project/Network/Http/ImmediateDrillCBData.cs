/// <summary>
/// Reply to an immediate drill, with its DrillResCode.
/// </summary>
public class ImmediateDrillCBData : CommonCBData {
    public int DrillResCode;
}

/// <summary>
/// Reply to a hero drill, with its DrillResCode.
/// </summary>
public class HeroDrillCBData : CommonCBData {
    public int DrillResCode;
}

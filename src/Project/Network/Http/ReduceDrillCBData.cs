/// <summary>
/// Drill reduction reply with its own ReduceResCode beside ResCode.
/// </summary>
public class ReduceDrillCBData : CommonCBData {
    public int ReduceResCode;
}

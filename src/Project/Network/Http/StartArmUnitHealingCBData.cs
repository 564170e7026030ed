/// <summary>
/// HealingCount is the requested count copied from the request, not a value from the server.
/// </summary>
public class StartArmUnitHealingCBData : CommonCBData {
    public int HealingResCode;
    public long HealingCount;
}

/// <summary>
/// Reply to an immediate healing, with its HealingResCode.
/// </summary>
public class ImmediateHealingCBData : CommonCBData {
    public int HealingResCode;
}

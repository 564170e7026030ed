/// <summary>
/// Hero healing reply carrying HealingResCode beside ResCode.
/// </summary>
public class StartHeroHealingCBData : CommonCBData {
    public int HealingResCode;
}

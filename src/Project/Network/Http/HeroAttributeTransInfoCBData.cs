/// <summary>
/// Attribute transfer info reply: result code, target slot and transfer slot IDs.
/// </summary>
public class HeroAttributeTransInfoCBData : CommonCBData {
    public int InfoResCode;
    public int TargetSlotID;
    public int TransSlotID;
}

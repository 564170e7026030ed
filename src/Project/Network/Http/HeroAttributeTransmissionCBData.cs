/// <summary>
/// Reply to a hero attribute transmission, with its TransResCode.
/// </summary>
public class HeroAttributeTransmissionCBData : CommonCBData {
    public int TransResCode;
}

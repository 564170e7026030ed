/// <summary>
/// Reply to a hero skill transmission: the pay type and the result code.
/// </summary>
public class HeroSkillTransmissionCBData : CommonCBData {
    public GLEnum.SkillTransPayType PayType;
    public int TransResCode;
}

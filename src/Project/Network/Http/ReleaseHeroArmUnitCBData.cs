/// <summary>
/// Release reply; ReleaseResCode is its own field beside ResCode.
/// </summary>
public class ReleaseHeroArmUnitCBData : CommonCBData {
    public int ReleaseResCode;
}

/// <summary>
/// Village recruit reply; arm units are applied only when RecruitResCode is 0.
/// </summary>
public class KingdomVilRecruitCBData : CommonCBData {
    public int RecruitResCode;
}

/// <summary>
/// Callback data for starting a tech research: its own ResearchResCode and KingdomSettleMaxCount,
/// beside the common ResCode.
/// </summary>
public class StartTechResearchCBData : CommonCBData {
    public int ResearchResCode;
    public int KingdomSettleMaxCount;
}

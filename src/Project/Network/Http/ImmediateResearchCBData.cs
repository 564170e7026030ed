/// <summary>
/// Reply to an immediate research, with its ResearchResCode.
/// </summary>
public class ImmediateResearchCBData : CommonCBData {
    public int ResearchResCode;
}

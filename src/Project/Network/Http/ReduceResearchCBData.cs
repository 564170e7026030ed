/// <summary>
/// Research reduction reply; ReduceResCode is separate from the common ResCode.
/// </summary>
public class ReduceResearchCBData : CommonCBData {
    public int ReduceResCode;
}

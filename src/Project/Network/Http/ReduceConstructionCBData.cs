/// <summary>
/// Carries ReduceResCode alongside the inherited common result fields.
/// </summary>
public class ReduceConstructionCBData : CommonCBData {
    public int ReduceResCode;
}

/// <summary>
/// Reply to an immediate construction, with its ConstResCode.
/// </summary>
public class ImmediateConstructionCBData : CommonCBData {
    public int ConstResCode;
}

/// <summary>
/// Reply to destroying a construction, with its ConstResCode.
/// </summary>
public class DestroyConstructionCBData : CommonCBData {
    public int ConstResCode;
}

/// <summary>
/// Reply data with its own UnionResCode beside the common ResCode.
/// </summary>
public class UnionTerritoryHeroCBData : CommonCBData {
    public int UnionResCode;
}

/// <summary>
/// Member delete reply carrying DeleteResCode beside the common result.
/// </summary>
public class ShrineExpMemberDeleteCBData : CommonCBData {
    public int DeleteResCode;
}

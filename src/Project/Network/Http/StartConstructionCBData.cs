/// <summary>
/// Construction reply carrying ConstResCode beside the common ResCode.
/// </summary>
public class StartConstructionCBData : CommonCBData {
    public int ConstResCode;
}

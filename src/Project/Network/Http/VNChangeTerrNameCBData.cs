/// <summary>
/// Territory name change reply with its own ChangeResCode beside ResCode.
/// </summary>
public class VNChangeTerrNameCBData : CommonCBData {
    public int ChangeResCode;
}

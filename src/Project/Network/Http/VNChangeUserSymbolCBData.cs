/// <summary>
/// User symbol change reply with its own ChangeResCode beside ResCode.
/// </summary>
public class VNChangeUserSymbolCBData : CommonCBData {
    public int ChangeResCode;
}

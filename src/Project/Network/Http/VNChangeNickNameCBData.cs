/// <summary>
/// Nickname change reply with its own ChangeResCode beside ResCode.
/// </summary>
public class VNChangeNickNameCBData : CommonCBData {
    public int ChangeResCode;
}

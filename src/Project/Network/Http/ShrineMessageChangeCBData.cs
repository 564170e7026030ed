/// <summary>
/// Message change reply with ChangeResCode beside the common result.
/// </summary>
public class ShrineMessageChangeCBData : CommonCBData {
    public int ChangeResCode;
}

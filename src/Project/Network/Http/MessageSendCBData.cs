/// <summary>
/// Send reply carrying SendResCode beside the inherited common ResCode.
/// </summary>
public class MessageSendCBData : CommonCBData {
    public int SendResCode;
}

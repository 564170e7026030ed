/// <summary>
/// Forwarding reply; ForwardingResCode sits beside the inherited ResCode.
/// </summary>
public class MessageForwardingCBData : CommonCBData {
    public int ForwardingResCode;
}

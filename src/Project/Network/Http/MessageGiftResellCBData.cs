/// <summary>
/// Resell reply; ResellResCode is separate from the common ResCode.
/// </summary>
public class MessageGiftResellCBData : CommonCBData {
    public int ResellResCode;
}

/// <summary>
/// Gift reply with GiftResCode and the HiredLogID returned with it.
/// </summary>
public class MessageGiftCBData : CommonCBData {
    public int GiftResCode;
    public long HiredLogID;
}

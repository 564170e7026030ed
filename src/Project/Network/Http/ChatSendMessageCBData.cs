/// <summary>
/// Reply to sending a chat message, with its SendResCode.
/// </summary>
public class ChatSendMessageCBData : CommonCBData {
    public int SendResCode;
}

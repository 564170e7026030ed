/// <summary>
/// Reply to sending a guild message, with its SendResCode.
/// </summary>
public class GuildMessageSendCBData : CommonCBData {
    public int SendResCode;
}

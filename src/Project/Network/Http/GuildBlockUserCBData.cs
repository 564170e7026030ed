/// <summary>
/// Reply to blocking a user from a guild: result code and the blocked nickname.
/// </summary>
public class GuildBlockUserCBData : CommonCBData {
    public int BlockResCode;
    public string BlockNickName;
}

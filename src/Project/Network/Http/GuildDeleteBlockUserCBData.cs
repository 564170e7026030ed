/// <summary>
/// Reply to unblocking a guild user: the unblocked user's ID and result code.
/// </summary>
public class GuildDeleteBlockUserCBData : CommonCBData {
    public long DeleteUserID;
    public int DeleteResCode;
}

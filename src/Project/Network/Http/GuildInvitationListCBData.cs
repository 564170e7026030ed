/// <summary>
/// Paged guild invitation list reply: page size and the total invitation count.
/// </summary>
public class GuildInvitationListCBData : CommonCBData {
    public int CountPerPage;
    public long GuildInvitationCount;
}

/// <summary>
/// Paged guild member management list reply: page size and the member count.
/// </summary>
public class GuildMemberMgrListCBData : CommonCBData {
    public int CountPerPage;
    public long MemberCount;
}

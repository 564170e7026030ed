/// <summary>
/// Paged guild member list reply: page size and the total member count.
/// </summary>
public class GuildMemberListCBData : CommonCBData {
    public int CountPerPage;
    public long MemberCount;
}

/// <summary>
/// Paged guild list reply: entries per page and the total guild count.
/// </summary>
public class GuildListCBData : CommonCBData {
    public int CountPerPage;
    public long GuildCount;
}

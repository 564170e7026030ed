/// <summary>
/// Paged guild request list reply: page size and the total request count.
/// </summary>
public class GuildRequestListCBData : CommonCBData {
    public int CountPerPage;
    public long GuildRequestCount;
}

/// <summary>
/// Paged family list reply: entries per page and the total family count.
/// </summary>
public class FamilyListCBData : CommonCBData {
    public int CountPerPage;
    public long FamilyCount;
}

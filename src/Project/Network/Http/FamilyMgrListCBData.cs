/// <summary>
/// Paged family management list reply: page size and the total count.
/// </summary>
public class FamilyMgrListCBData : CommonCBData {
    public int CountPerPage;
    public long FamilyCount;
}

/// <summary>
/// Paged family request list reply: page size and the total request count.
/// </summary>
public class FamilyMgrReqListCBData : CommonCBData {
    public int CountPerPage;
    public long FamilyRequestCount;
}

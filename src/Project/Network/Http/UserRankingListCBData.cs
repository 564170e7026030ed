/// <summary>
/// Ranking list reply: CountPerPage and TotalRankingCount beside the common ResCode.
/// </summary>
public class UserRankingListCBData : CommonCBData {
    public int CountPerPage;
    public long TotalRankingCount;
}

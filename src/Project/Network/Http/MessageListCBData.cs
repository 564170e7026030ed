/// <summary>
/// Message list paging values: CountPerPage as int and TotalMessageCount as long.
/// </summary>
public class MessageListCBData : CommonCBData {
    public int CountPerPage;
    public long TotalMessageCount;
}

/// <summary>
/// Paged hero comment list reply: the total comment count and the page size.
/// </summary>
public class HeroCommentListCBData : CommonCBData {
    public long CommentCount;
    public int CountPerPage;
}

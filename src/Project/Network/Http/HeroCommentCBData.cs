/// <summary>
/// Reply to posting a hero comment, with its CommentResCode.
/// </summary>
public class HeroCommentCBData : CommonCBData {
    public int CommentResCode;
}

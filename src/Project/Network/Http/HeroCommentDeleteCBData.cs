/// <summary>
/// Reply to deleting a hero comment, with its DeleteResCode.
/// </summary>
public class HeroCommentDeleteCBData : CommonCBData {
    public int DeleteResCode;
}

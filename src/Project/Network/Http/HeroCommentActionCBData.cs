/// <summary>
/// Reply to an action on a hero comment, with its ActionResCode.
/// </summary>
public class HeroCommentActionCBData : CommonCBData {
    public int ActionResCode;
}

/// <summary>
/// One of the top comments shown on the hero card profile; it behaves as a comment board row.
/// </summary>
public class CommentItemUI : CommentBoardItemUI
{
}

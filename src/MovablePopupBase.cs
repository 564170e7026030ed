/// <summary>
/// Base of the popups that place their own frame (a CommonMiniFrameUI they load themselves).
/// </summary>
public class MovablePopupBase : ScalablePopupBase
{
	public MovablePopupBase() : base()
	{
	}
}

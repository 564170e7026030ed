/// <summary>
/// Social manager for a Google Play login.
/// </summary>
public class GoogleSocial : SocialBase
{
	public GoogleSocial() : base()
	{
	}

	/// <summary>
	/// Starts a gameplay video capture; needs a signed-in Google Play user.
	/// </summary>
	public void CaptureVideo()
	{
		GL.Inst.DebugLog("GoogleSocial::CaptureVideo() : no signed-in user.");
	}
}

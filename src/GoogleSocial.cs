using GooglePlayGames;

/// <summary>
/// Social manager for a Google Play login: the achievements and leaderboards are Play Games'.
/// </summary>
public class GoogleSocial : SocialBase
{
	public GoogleSocial() : base()
	{
	}

	public override void ShowAchievements()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	public override void ShowLeaderboard()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}

	/// <summary>
	/// Starts a gameplay video capture; needs a signed-in Google Play user.
	/// </summary>
	public void CaptureVideo()
	{
		if (!UnityEngine.Social.localUser.authenticated)
		{
			GL.Inst.DebugLog("GoogleSocial::CaptureVideo() : no signed-in user.");
			return;
		}
		PlayGamesPlatform.Instance.Video.ShowCaptureOverlay();
	}
}

using System;
using Facebook.Unity;

/// <summary>
/// Social manager for a Facebook login; also shares boast posts.
/// </summary>
public class FacebookSocial : SocialBase
{
	public class FBShareResult
	{
		private bool	m_IsSuccess;
		private string	m_Error;

		public FBShareResult(bool isSuccess, string error)
		{
			m_IsSuccess = isSuccess;
			m_Error = error;
		}

		public bool IsSuccess
		{
			get { return m_IsSuccess; }
		}

		public string Error
		{
			get { return m_Error; }
		}
	}

	public FacebookSocial() : base()
	{
	}

	/// <summary>
	/// callBack (may be null) runs once the manager is ready.
	/// </summary>
	public void Init(Action callBack)
	{
		if (callBack != null)
			callBack();
	}

	/// <summary>
	/// Shares a boast post (the boast link and image); a share needs a signed-in Facebook user, so
	/// without one the result is a failure. A posted share asks the server for the boast's reward.
	/// </summary>
	public void ShareLink(ManageInfoData.FacebookBoastData facebookBoastData, string title, string contents, long conditionValue, Action<FBShareResult> callBack)
	{
		if (!FB.IsLoggedIn)
		{
			ShareResult(new FBShareResult(false, "FacebookSocial::ShareLink() : not logged in to Facebook."), callBack);
			return;
		}

		FB.ShareLink(ToUri(DM.Inst.ManageData.FBBoastLinkURL), title, contents, ToUri(facebookBoastData.ImageURL), (IShareResult shareResult) =>
		{
			if (shareResult.Cancelled || !string.IsNullOrEmpty(shareResult.Error))
			{
				ShareResult(new FBShareResult(false, shareResult.Error), callBack);
				return;
			}

			GL.Inst.HttpNetMgr.FBBoastRewardReceive(facebookBoastData.FBBoastID, conditionValue, (CommonCBData cbData) =>
			{
				if (GL.Inst.CheckNTCommonCBData(cbData))
					ShareResult(new FBShareResult(true, null), callBack);
			});
		});
	}

	private static Uri ToUri(string url)
	{
		return string.IsNullOrEmpty(url) ? null : new Uri(url);
	}

	private void ShareResult(FBShareResult result, Action<FBShareResult> callBack)
	{
		m_ErrorMessage = result.Error;
		if (callBack != null)
			callBack(result);
	}
}

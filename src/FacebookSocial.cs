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
	/// Shares a boast post; a share needs a signed-in Facebook user, so without one the result is
	/// a failure.
	/// </summary>
	public void ShareLink(ManageInfoData.FacebookBoastData facebookBoastData, string title, string contents, long conditionValue, Action<FBShareResult> callBack)
	{
		FBShareResult result = FB.IsLoggedIn
			? new FBShareResult(false, "FacebookSocial::ShareLink() : sharing is not available.")
			: new FBShareResult(false, "FacebookSocial::ShareLink() : not logged in to Facebook.");
		m_ErrorMessage = result.Error;
		if (callBack != null)
			callBack(result);
	}
}

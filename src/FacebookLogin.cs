/*
 * Wraps the Facebook SDK as a login provider. Init runs FB.Init once per process, LoginProcess
 * asks for public profile and email read permissions, and LoginCallBack passes the SDK's logged-in
 * state to LoginComplete. The logged-in state, ID and token are read live from the SDK session,
 * not from the base fields. Email retrieval checks the token's granted permissions, queries the
 * Graph API and hands the address to GetEmailComplete.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;

public class FacebookLogin : LoginBase
{
	//-----------------------------------------------------
	private static bool m_IsInitiated = false;

	//-----------------------------------------------------
	private Action<bool> m_IsLoginCallBack;

	//=====================================================
	//-----------------------------------------------------
	public FacebookLogin() {
	}

	//-----------------------------------------------------
	public override GLEnum.LoginType LoginType {
		get { return GLEnum.LoginType.FacebookID; }
	}

	//-----------------------------------------------------
	protected override int AUTO_LOGIN_STEP {
		get { return 3; }
	}

	//-----------------------------------------------------
	protected override bool IsInitiated {
		get { return m_IsInitiated; }
		set { m_IsInitiated = value; }
	}

	//-----------------------------------------------------
	public override bool IsLogined {
		// Read from the SDK session, so the m_IsLogined value that LoginComplete sets is not
		// consulted here.
		get { return FB.IsLoggedIn; }
	}

	//-----------------------------------------------------
	public override string AccessID {
		get {
			// Expects a current SDK token, so read it only after login; LoginComplete reads it
			// right after a successful login to decide success.
			return Facebook.Unity.AccessToken.CurrentAccessToken.UserId;
		}
	}

	//-----------------------------------------------------
	public override string AccessToken {
		get { return Facebook.Unity.AccessToken.CurrentAccessToken.TokenString; }
	}

	//-----------------------------------------------------
	protected override void InitProcess() {
		// ActivateApp and InitComplete run only inside the SDK's init callback, so the caller's
		// Init callback fires after the SDK is ready.
		FB.Init(()=>{ FB.ActivateApp(); InitComplete(); });
	}

	//-----------------------------------------------------
	protected override void LoginProcess() {
		m_IsLoginCallBack = LoginComplete;	// 콜백 받고나서 함수 부르면 Login()이 콜백 보낼수 있음.
		SetProgress(1, "Login");

		List<string> permissions = new List<string>() {"public_profile", "email"};
		FB.LogInWithReadPermissions(permissions, LoginCallBack);
	}

	//-----------------------------------------------------
	protected override void LogoutProcess() {
		FB.LogOut();
		LogoutComplete(true);
	}

	//-----------------------------------------------------
	protected override void UnregisteProcess() {
		FB.LogOut();
		UnregisterComplete(true);
	}

	//-----------------------------------------------------
	protected override void GetEmailProcess() {
		if(!IsLogined)
		{
			return;
		}

		IsPermission(FacebookConst.AccessPermission.email, (isOK)=>{
			FB.API("/me?fields=email", HttpMethod.GET, (IGraphResult graphResult)=>{
				if(!string.IsNullOrEmpty(graphResult.Error)) {
					m_ErrorMessage = graphResult.Error;
					return;
				}

				string email = graphResult.ResultDictionary["email"] as string;
				GetEmailComplete(email);
			});
		});
	}

	//-----------------------------------------------------
	private void LoginCallBack(ILoginResult result) {
		// The SDK error is stored so that LoginComplete shows it in an alert when the login
		// failed.
		if (!string.IsNullOrEmpty(result.Error)) {
			m_ErrorMessage = result.Error;
		}

		if(m_IsLoginCallBack != null) {
			// Passes FB.IsLoggedIn rather than a flag from the result, then clears the field so a
			// repeated SDK callback cannot complete the login twice.
			m_IsLoginCallBack(FB.IsLoggedIn);
			m_IsLoginCallBack = null;
		}
	}

	//-----------------------------------------------------
	private void IsPermission(FacebookConst.AccessPermission permissionType, Action<bool> resultCallBack) {
		// Compares the current token's granted permission names with the enum member's name; when
		// not logged in, the callback is never invoked.
		if(IsLogined) {
			var perms = Facebook.Unity.AccessToken.CurrentAccessToken.Permissions;
			foreach (string perm in perms) {
				if(perm == permissionType.ToString()) {
					resultCallBack(true);
					return;
				}
			}

			resultCallBack(false);
		}
	}
}

/*
 * Implements the shared flow for login providers. Each public call (Init, Login, Logout,
 * Unregister, GetEmailAddress) stores its caller's callback and calls a provider-specific Process
 * method. The provider reports back through the matching Complete method, which updates the login
 * state, invokes the stored callback once and clears it. A failed login or logout, or a login
 * without an ID, shows an alert first when there is a message, and a failed login also clears the
 * saved login in ConfigData.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class LoginBase : ILoginManager
{
	//-----------------------------------------------------
	protected ConfigData m_ConfigData;

	//-----------------------------------------------------
	protected Action m_InitCallBack;
	protected Action<bool> m_LoginCallBack;
	protected Action<bool> m_LogoutCallBack;
	protected Action<bool> m_UnregCallBack;
	protected Action<string> m_GetEmailCallBack;
	protected Action<int, int, string> m_ProgressCallBack;

	protected bool m_IsLogined;
	protected string m_AccessID;
	protected string m_AccessToken;
	protected string m_ErrorMessage;
	protected string m_Email;

	//=====================================================
	//-----------------------------------------------------
	public abstract GLEnum.LoginType LoginType { get; }

	//-----------------------------------------------------
	protected abstract int AUTO_LOGIN_STEP { get; }
	/// <summary>
	/// Abstract so each provider keeps its own flag; the providers here back it with a static
	/// field, so Init runs InitProcess once per provider type, not once per instance.
	/// </summary>
	protected abstract bool IsInitiated { get; set; }

	//-----------------------------------------------------
	protected abstract void LoginProcess();
	protected abstract void LogoutProcess();

	//-----------------------------------------------------
	public LoginBase() {
		m_InitCallBack = null;
		m_LoginCallBack = null;
		m_LogoutCallBack = null;
		m_UnregCallBack = null;
		m_GetEmailCallBack = null;
		m_ProgressCallBack = null;

		m_IsLogined = false;
		m_AccessID = null;
		m_AccessToken = null;
		m_ErrorMessage = null;
		m_Email = string.Empty;

		// ConfigData is captured at construction; LoginFailCallBack writes to this same reference.
		m_ConfigData = DM.Inst.ConfigData;
	}

	//-----------------------------------------------------
	public virtual bool IsLogined {
		get { return m_IsLogined; }
	}

	//-----------------------------------------------------
	public virtual string AccessID {
		get { return m_AccessID; }
	}

	//-----------------------------------------------------
	public virtual string AccessToken {
		get { return m_AccessToken; }
	}

	//-----------------------------------------------------
	public virtual string ErrorMessage {
		get { return m_ErrorMessage; }
	}

	//-----------------------------------------------------
	public virtual string Email {
		get { return m_Email; }
	}

	//-----------------------------------------------------
	public virtual UnityEngine.SocialPlatforms.IUserProfile LocalUser {
		get { return null; }
	}

	//-----------------------------------------------------
	public Action<int, int, string> ProgressBar {
		set { m_ProgressCallBack = value; }
	}

	//-----------------------------------------------------
	public virtual void Init(Action callBack) {
		// A second Init on a provider type that is already initialized calls back at once without
		// rerunning InitProcess.
		if(IsInitiated) {
			GL.Inst.DebugLog("LoginBase::Init(): Already Init.");
			callBack();
			return;
		}

		m_InitCallBack = callBack;
		InitProcess();
	}

	//-----------------------------------------------------
	public virtual void Login(Action<bool> callback) {
		// Returns success without touching m_LoginCallBack; providers that override Login, such as
		// GoogleLogin, replace this check.
		if(IsLogined) {
			GL.Inst.DebugLog("LoginBase::Login(): Already login.");
			callback(true);
			return;
		}

		m_LoginCallBack = callback;
		LoginProcess();
	}

	//-----------------------------------------------------
	public virtual void Logout(Action<bool> callback) {
		if(!IsLogined) {
			GL.Inst.DebugLog("LoginBase::Logout(): Already logout.");
			callback(true);
			return;
		}

		m_LogoutCallBack = callback;
		LogoutProcess();
	}

	//-----------------------------------------------------
	public virtual void Unregister(Action<bool> callback) {
		// Unlike Logout, there is no logged-in check, so UnregisteProcess runs in any state.
		m_UnregCallBack = callback;
		UnregisteProcess();
	}

	//-----------------------------------------------------
	public virtual void GetEmailAddress(Action<string> callback) {
		if(!IsLogined) {
			GL.Inst.DebugLog("LoginBase::GetEmailAddress(): is Logout.");
			callback(string.Empty);
			return;
		}

		// A validated address stays cached in m_Email until logout or unregister clears it.
		if(!string.IsNullOrEmpty(m_Email)) {
			GL.Inst.DebugLog("LoginBase::GetEmailAddress(): already email address.");
			callback(m_Email);
			return;
		}

		m_GetEmailCallBack = callback;
		GetEmailProcess();
	}

	//-----------------------------------------------------
	protected virtual void InitProcess() {
		InitComplete();
	}

	//-----------------------------------------------------
	protected virtual void UnregisteProcess() {
		UnregisterComplete(true);
	}

	//-----------------------------------------------------
	protected virtual void GetEmailProcess() {
		GetEmailComplete(string.Empty);
	}

	//-----------------------------------------------------
	protected void SetProgress(int step, string msg) {
		if(m_ProgressCallBack != null) {
			// The total sent with each step is the provider's AUTO_LOGIN_STEP; for example,
			// GoogleLogin reports step 2 of 4 while it fetches the auth code.
			m_ProgressCallBack(step, AUTO_LOGIN_STEP, msg);
		}
	}

	//-----------------------------------------------------
	protected void InitComplete() {
		// Set before the callback runs, so an Init issued from inside the callback takes the
		// already-initialized path.
		IsInitiated = true;

		if(m_InitCallBack != null) {
			m_InitCallBack();
			m_InitCallBack = null;
		}
	}

	//-----------------------------------------------------
	protected void LoginComplete(bool isLogin) {
		// Recorded first, because Logout, called from the error popup, runs LogoutProcess only
		// while IsLogined is true.
		m_IsLogined = isLogin;

		if(isLogin) {
			// Success also needs a non-empty AccessID, read through the virtual property so
			// providers that compute it live are checked; without one, the popup's callback logs
			// out and then fails the login.
			if(!string.IsNullOrEmpty(AccessID)) {
				if(m_LoginCallBack != null) {
					m_LoginCallBack(true);
					m_LoginCallBack = null;
				}
			}
			else {
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LoginErrorTitle, GLEnum.MessageStringType.LoginTokenError, LoginErrorCallBackLogin);
			}
		}
		else {
			// For example, a Facebook login that returned an SDK error shows that text in a popup
			// whose callback clears the saved login and reports false; with no message, the same
			// cleanup runs at once.
			if(!string.IsNullOrEmpty(ErrorMessage)) {
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LoginErrorTitle, ErrorMessage, LoginFailCallBack);
			}
			else {
				LoginFailCallBack();
			}
		}
	}

	//-----------------------------------------------------
	protected void TestLogin() {
		m_IsLogined = true;
		// Keeps only the digits of the device ID, since \D matches every non-digit; for example, a
		// device ID "a1b2" gives "Dummy_12".
		m_AccessID = "Dummy_" + Regex.Replace(GL.Inst.DeviceUniqueID, @"\D", string.Empty);
		m_AccessToken = string.Empty;

		if(m_LoginCallBack != null) {
			m_LoginCallBack(true);
			m_LoginCallBack = null;
		}
	}

	//-----------------------------------------------------
	protected void TestChange() {
		m_IsLogined = true;
		m_AccessID = "Dummy_" + Regex.Replace(GL.Inst.DeviceUniqueID, @"\D", string.Empty);
		m_AccessToken = string.Empty;

		if(m_LoginCallBack != null) {
			m_LoginCallBack(true);
			m_LoginCallBack = null;
		}
	}

	//-----------------------------------------------------
	protected void LogoutComplete(bool isLogout) {
		// A successful logout clears the ID, token and cached email, so the next GetEmailAddress
		// queries the provider again.
		if(isLogout) {
			m_IsLogined = false;
			m_AccessID = string.Empty;
			m_AccessToken = string.Empty;
			m_Email = string.Empty;

			if(m_LogoutCallBack != null) {
				m_LogoutCallBack(true);
				m_LogoutCallBack = null;
			}
		}
		else {
			if(!string.IsNullOrEmpty(ErrorMessage)) {
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LogoutErrorTitle, ErrorMessage, LogoutFailCallBack);
			}
			else {
				LogoutFailCallBack();
			}
		}
	}

	//-----------------------------------------------------
	protected void UnregisterComplete(bool isUnregisted) {
		if(isUnregisted) {
			m_IsLogined = false;
			m_AccessID = string.Empty;
			m_AccessToken = string.Empty;
			m_Email = string.Empty;

			if(m_UnregCallBack != null) {
				m_UnregCallBack(true);
				m_UnregCallBack = null;
			}
		}
		else {
			if(!string.IsNullOrEmpty(ErrorMessage)) {
				GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.LeaveErrorTitle, ErrorMessage, UnregFailCallBack);
			}
			else {
				UnregFailCallBack();
			}
		}
	}

	//-----------------------------------------------------
	protected void GetEmailComplete(string email) {
		Regex regex = new Regex(StringUtil.GetMailCheckRegexPattern());
		// An address that fails the pattern is not cached and the callback receives an empty
		// string.
		if(regex.IsMatch(email)) {
			m_Email = email;

			if(m_GetEmailCallBack != null) {
				m_GetEmailCallBack(email);
			}
		}
		else if(m_GetEmailCallBack != null) {
			m_GetEmailCallBack(string.Empty);
		}
		// Cleared on both paths so each request is answered at most once.
		m_GetEmailCallBack = null;
	}

	//-----------------------------------------------------
	// 로긴 중 에러이므로 계정을 정리해 준다.
	private void LoginErrorCallBackLogin(bool ok) {
		// Logout's callback is LoginFailCallBack, so whatever the logout result, the saved login
		// is cleared and the login callback receives false.
		Logout(LoginFailCallBack);
	}

	//-----------------------------------------------------
	private void LoginFailCallBack(bool dummy = false) {
		// The bool parameter lets this be passed where an Action<bool> is expected; its value does
		// not affect the reset.
		m_ConfigData.LoginType = GLEnum.LoginType.None;
		m_ConfigData.LoginServer = -1;
		m_ConfigData.LoginID = string.Empty;
		m_ConfigData.LoginPW = string.Empty;

		if(m_LoginCallBack != null) {
			m_LoginCallBack(false);
			m_LoginCallBack = null;
		}
	}

	//-----------------------------------------------------
	private void LogoutFailCallBack(bool dummy = false) {
		if(m_LogoutCallBack != null) {
			m_LogoutCallBack(false);
			m_LogoutCallBack = null;
		}
	}

	//-----------------------------------------------------
	private void UnregFailCallBack(bool dummy = false) {
		if(m_UnregCallBack != null) {
			m_UnregCallBack(false);
			m_UnregCallBack = null;
		}
	}
}

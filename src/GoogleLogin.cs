/*
 * Logs in through Google Play Games, which InitProcess configures and activates. LoginProcess
 * authenticates. On success, LoginCallBack takes the local user ID and uses the server auth code
 * as the access token, requesting another code when that one is empty. GetAnotherServerAuthCode
 * starts a coroutine that polls m_WaitAuthCode each frame and calls its callback once the SDK's
 * callback has stored the token and cleared the flag. Login on an already authenticated user skips
 * authentication and only fetches a new code.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GoogleLogin : LoginBase
{
	//-----------------------------------------------------
	private static bool m_IsInitiated = false;

	//-----------------------------------------------------
	private bool m_WaitAuthCode;

	//=====================================================
	//-----------------------------------------------------
	public GoogleLogin() {
		m_WaitAuthCode = false;
	}

	//-----------------------------------------------------
	public override GLEnum.LoginType LoginType {
		get { return GLEnum.LoginType.GooglePlayID; }
	}

	//-----------------------------------------------------
	protected override int AUTO_LOGIN_STEP {
		get { return 4; }
	}


	//-----------------------------------------------------
	public override bool IsLogined {
		// Reads the platform's authenticated state directly, so the base m_IsLogined set by
		// LoginComplete is not used here.
		get { return Social.localUser.authenticated; }
	}

	//-----------------------------------------------------
	public override IUserProfile LocalUser {
		get {
			if (IsLogined) {
				return Social.localUser;
			}

			return null;
		}
	}

	//-----------------------------------------------------
	protected override bool IsInitiated {
		get { return m_IsInitiated; }
		set { m_IsInitiated = value; }
	}

	//-----------------------------------------------------
	protected override void InitProcess() {
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.RequestServerAuthCode(false)
			.Build();

		// InitializeInstance comes before Activate so the platform instance uses this
		// configuration; Activate makes Play Games the active Social platform, which is why
		// Social.localUser reflects this login.
		PlayGamesPlatform.InitializeInstance(config);

		PlayGamesPlatform.DebugLogEnabled = false;
		PlayGamesPlatform.Activate();

		InitComplete();
	}

	//-----------------------------------------------------
	public override void Login(Action<bool> callback) {
		// An authenticated user gets a new code instead of the base shortcut; the callback goes
		// straight to the caller and does not pass through LoginComplete.
		if(IsLogined) {
			GetAnotherServerAuthCode(callback);
			return;
		}

		m_LoginCallBack = callback;
		LoginProcess();
	}

	//-----------------------------------------------------
	protected override void LoginProcess() {
		SetProgress(1, "Authenticate");
		PlayGamesPlatform.Instance.Authenticate(LoginCallBack);
	}

	//-----------------------------------------------------
	protected override void LogoutProcess() {
		SignOut();
		LogoutComplete(true);
	}

	//-----------------------------------------------------
	protected override void UnregisteProcess() {
		SignOut();
		UnregisterComplete(true);
	}

	//-----------------------------------------------------
	private void SignOut() {
		// Signs out only when authenticated; the callers report success either way.
		if(Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.SignOut();
		}
	}

	//-----------------------------------------------------
	private void LoginCallBack(bool success, string error) {
		// Cleared first so that a failed attempt leaves no code from an earlier login.
		m_AccessToken = string.Empty;

		if (success) {
			m_AccessID = Social.localUser.id;

			SetProgress(2, "Get authcode");
			m_AccessToken = PlayGamesPlatform.Instance.GetServerAuthCode();
			if(string.IsNullOrEmpty(m_AccessToken)) {
				GL.Inst.DebugLog("GoogleLogin::LoginCallBack(): GetServerAuthCode is NULL!!!");
				// LoginComplete is the callback, so the normal completion path runs once the retry
				// finishes; WaitGetAuthCode always passes true, and LoginComplete checks only
				// AccessID, not the token.
				GetAnotherServerAuthCode(LoginComplete);
			}
			else {
				LoginComplete(true);
			}
		}
		else {
			// The SDK error text is stored so LoginComplete shows it in an alert before it clears
			// the saved login.
			m_ErrorMessage = error;
			LoginComplete(false);
		}
	}

	//-----------------------------------------------------
	private void GetAnotherServerAuthCode(Action<bool> callback) {
		m_WaitAuthCode = true;
		// m_WaitAuthCode is set before the coroutine runs, so its first check waits instead of
		// calling back at once.
		StaticCoroutine.DoCoroutine(WaitGetAuthCode(callback));

		SetProgress(2, "Retry get authcode");
		// The token is stored in m_AccessToken before the flag is cleared, so the waiting callback
		// sees the new value.
		PlayGamesPlatform.Instance.GetAnotherServerAuthCode(true, (token)=>{
			m_AccessToken = token;
			m_WaitAuthCode = false;
		});
	}

	//-----------------------------------------------------
	private IEnumerator WaitGetAuthCode(Action<bool> callback) {
		// Yields one frame per check until the SDK callback clears the flag.
		while(m_WaitAuthCode) {
			yield return null;
		}

		// Always reports true; the token itself is in m_AccessToken.
		callback(true);
	}

	//-----------------------------------------------------
	private string GetCodeMessage(CommonStatusCodes statusCode) {
		// Maps each listed Google common status code to its localized message through
		// LocalStringMgr; any code not listed gives an empty string.
		switch(statusCode) {
			case CommonStatusCodes.SuccessCached:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_SuccessCached);
			case CommonStatusCodes.Success:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_Success);
			case CommonStatusCodes.ServiceMissing:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_ServiceMissing);
			case CommonStatusCodes.ServiceVersionUpdateRequired:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_ServiceVersionUpdateRequired);
			case CommonStatusCodes.ServiceDisabled:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_ServiceDisabled);
			case CommonStatusCodes.SignInRequired:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_SignInRequired);
			case CommonStatusCodes.InvalidAccount:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_InvalidAccount);
			case CommonStatusCodes.ResolutionRequired:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_ResolutionRequired);
			case CommonStatusCodes.NetworkError:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_NetworkError);
			case CommonStatusCodes.InternalError:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_InternalError);
			case CommonStatusCodes.ServiceInvalid:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_ServiceInvalid);
			case CommonStatusCodes.DeveloperError:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_DeveloperError);
			case CommonStatusCodes.LicenseCheckFailed:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_LicenseCheckFailed);
			case CommonStatusCodes.Error:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_Error);
			case CommonStatusCodes.Interrupted:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_Interrupted);
			case CommonStatusCodes.Timeout:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_Timeout);
			case CommonStatusCodes.Canceled:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_Canceled);
			case CommonStatusCodes.ApiNotConnected:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_ApiNotConnected);
			case CommonStatusCodes.AuthApiInvalidCredentials:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_AuthApiInvalidCredentials);
			case CommonStatusCodes.AuthApiAccessForbidden:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_AuthApiAccessForbidden);
			case CommonStatusCodes.AuthApiClientError:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_AuthApiClientError);
			case CommonStatusCodes.AuthApiServerError:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_AuthApiServerError);
			case CommonStatusCodes.AuthTokenError:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_AuthTokenError);
			case CommonStatusCodes.AuthUrlResolution:
				return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.GPG_AuthUrlResolution);
		}

		return string.Empty;
	}
}

/*
 * Uses Unity's Social.localUser as a Game Center login provider. LoginProcess shows an alert and
 * fails at once when the local user has no ID. Otherwise it authenticates, and LoginCallBack
 * retries authentication once before it reports failure. The ID is read live from the local user,
 * and both the ID and the logged-in check treat an ID of "0" or an empty ID as not logged in,
 * which clears the base flag. No access token is used; each authentication result sets it to
 * empty.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterLogin : LoginBase
{
	//-----------------------------------------------------
	private static bool m_IsInitiated = false;

	//-----------------------------------------------------
	private Action<bool> m_IsLoginCallBack;
	private bool m_IsGameCenter;

	//=====================================================
	//-----------------------------------------------------
	public GameCenterLogin() {
	}

	//-----------------------------------------------------
	public override GLEnum.LoginType LoginType {
		get { return GLEnum.LoginType.GameCenterID; }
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
		get {
			// GameCenter시스템에서는 ID가 0으로 들어온다. 원래 id로 체크 했는데 기기에 따라 잘못된 값이 들어온다.
			if(Social.localUser.id == "0" || Social.localUser.id.Length == 0) {
				GL.Inst.DebugLog("LoginBase::IsLogined: Can't get GameCenter ID.");
				m_IsLogined = false;
			}

			return m_IsLogined;
		}
	}

	//-----------------------------------------------------
	public override string AccessID {
		get {
			// GameCenter시스템에서는 ID가 0으로 들어온다. 원래 id로 체크 했는데 기기에 따라 잘못된 값이 들어온다.
			if(Social.localUser.id == "0" || Social.localUser.id.Length == 0) {
				m_AccessID = string.Empty;
				m_IsLogined = false;
				return string.Empty;
			}

			m_AccessID = Social.localUser.id;
			return m_AccessID;
		}
	}

	//-----------------------------------------------------
	public override IUserProfile LocalUser {
		get {
			// Goes through the validated IsLogined, so a user whose ID is "0" yields null.
			if(IsLogined) {
				return Social.localUser;
			}

			return null;
		}
	}

	//-----------------------------------------------------
	protected override void InitProcess() {
		InitComplete();
	}

	//-----------------------------------------------------
	protected override void LoginProcess() {
		m_IsLoginCallBack = LoginComplete;	// 콜백 받고나서 함수 부르면 Login()이 콜백 보낼수 있음.

		if(Social.localUser.id.Length == 0) {
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GameCenterLoginTitle, GLEnum.MessageStringType.GameCenterLoginMessage);

			if(m_IsLoginCallBack != null) {
				m_IsLoginCallBack(false);
				m_IsLoginCallBack = null;
			}
		}
		else {
			SetProgress(1, "Authenticate");
			// The stored m_IsLoginCallBack sends a success on to LoginComplete, which then also
			// requires a non-empty AccessID.
			Social.localUser.Authenticate(LoginCallBack);
		}
	}

	//-----------------------------------------------------
	protected override void LogoutProcess() {
		LogoutComplete(true);
	}

	//-----------------------------------------------------
	protected override void UnregisteProcess() {
		UnregisterComplete(true);
	}

	//-----------------------------------------------------
	private void LoginCallBack(bool success) {
		m_AccessToken = string.Empty;

		if(success) {
			m_IsGameCenter = true;
			if(m_IsLoginCallBack != null) {
				m_IsLoginCallBack(true);
				m_IsLoginCallBack = null;
			}
		}
		else {
			// try again.
			if(!m_IsGameCenter) {
				m_IsGameCenter = true;
				Social.localUser.Authenticate(LoginCallBack);
			}
			else {
				if(m_IsLoginCallBack != null) {
					m_IsLoginCallBack(false);
					m_IsLoginCallBack = null;
				}
			}
		}
	}
}

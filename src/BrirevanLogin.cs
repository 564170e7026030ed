/// <summary>
/// Logs in with the ID and password already saved in the config data, with no external service.
/// Login succeeds only when both values are non-empty, and logout always succeeds. The
/// initialization flag is static, so every instance of this class shares it.
/// </summary>
public class BrirevanLogin : LoginBase
{
	//-----------------------------------------------------
	private static bool m_IsInitiated = false;

	//=====================================================
	//-----------------------------------------------------
	public BrirevanLogin() {
	}

	//-----------------------------------------------------
	public override GLEnum.LoginType LoginType {
		get { return GLEnum.LoginType.BrirevanID; }
	}

	//-----------------------------------------------------
	protected override int AUTO_LOGIN_STEP {
		get { return 1; }
	}

	//-----------------------------------------------------
	protected override bool IsInitiated {
		get { return m_IsInitiated; }
		set { m_IsInitiated = value; }
	}

	//-----------------------------------------------------
	public override void Login(System.Action<bool> callback) {
		m_LoginCallBack = callback;
		// This override skips the base Login check for an already logged-in state, so each call
		// rereads the config and reports a result again through LoginComplete.
		LoginProcess();
	}

	//-----------------------------------------------------
	protected override void LoginProcess() {
		m_AccessID = m_ConfigData.LoginID;
		m_AccessToken = m_ConfigData.LoginPW;
		LoginComplete(!string.IsNullOrEmpty(m_AccessID) && !string.IsNullOrEmpty(m_AccessToken));
	}

	//-----------------------------------------------------
	protected override void LogoutProcess() {
		LogoutComplete(true);
	}
}

/// <summary>
/// Uses the device's unique ID as the guest account ID, and login and logout always succeed.
/// ErrorMessage is always empty, so no failure alert can show.
/// </summary>
public class GuestLogin : LoginBase
{
	//-----------------------------------------------------
	private static bool m_IsInitiated = false;

	//=====================================================
	//-----------------------------------------------------
	public GuestLogin() {
	}

	//-----------------------------------------------------
	public override GLEnum.LoginType LoginType {
		get { return GLEnum.LoginType.GuestID; }
	}

	//-----------------------------------------------------
	protected override int AUTO_LOGIN_STEP {
		get { return 2; }
	}

	//-----------------------------------------------------
	public override string AccessID {
		get { return GL.Inst.DeviceUniqueID; }
	}

	//-----------------------------------------------------
	public override string AccessToken {
		// The token is the saved login ID only when it differs from the device ID. For example, a
		// saved "A1" on a device "B2" gives "A1", and a saved ID equal to the device ID gives an
		// empty string.
		get { return GL.Inst.DeviceUniqueID != m_ConfigData.LoginID ? m_ConfigData.LoginID : string.Empty; }
	}

	//-----------------------------------------------------
	public override string ErrorMessage {
		get { return string.Empty; }
	}

	//-----------------------------------------------------
	protected override bool IsInitiated {
		get { return m_IsInitiated; }
		set { m_IsInitiated = value; }
	}

	//-----------------------------------------------------
	protected override void InitProcess() {
		// Copies the saved ID and password into the base fields, though the AccessID and
		// AccessToken overrides compute their own values instead.
		m_ConfigData = DM.Inst.ConfigData;

		m_AccessID = m_ConfigData.LoginID;
		m_AccessToken = m_ConfigData.LoginPW;

		InitComplete();
	}

	//-----------------------------------------------------
	protected override void LoginProcess() {
		LoginComplete(true);
	}

	//-----------------------------------------------------
	protected override void LogoutProcess() {
		LogoutComplete(true);
	}
}

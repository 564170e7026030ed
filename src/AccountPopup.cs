/*
 * Shows the account popup inside a fixed-size mini frame and offers login and link calls that go
 * through the account manager. A successful platform login marks the popup and hides it. The end
 * callback fires only later, when the popup is destroyed with that mark set. A successful link
 * instead updates a quest condition and shows an alert whose confirmation relaunches the logo
 * scene.
 */
using System;
using UnityEngine;

/// <summary>
/// 계정 관련 팝업.
/// </summary>
public class AccountPopup : MiniFramePopupBase
{
	public enum AccountType
	{
		None		= -1,
		Login		= 0,	// 로그인    
		Change		= 1,	// Restore.
	}

	private const float						POPUP_WIDTH		= 620.0f;
	private const float						POPUP_HEIGHT	= 440.0f;

	// Result CallBack.
	public Action							m_EndProcessCallBack;

	public AccountType						m_AccountType;

	public ConfigData						m_ConfigData   = null;
			
	// Contents UI.
	private GameObject						m_ContentsUIObj = null;	
	private AccountPopupContentsUI			m_ContentsUI	= null;

	private bool							m_IsLoginSuccess;

	//계정 데이터가 이미 있는데 새로운 타입으로 로그인 하는 상황을 위해 필요한 데이터
	private GLEnum.LoginType m_ChangeLoginType;

	public AccountPopup() : base()
	{
		m_IsLoginSuccess = false;
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		// The end callback runs only after a successful login. It is cleared either way, so a
		// later destroy does not call it again.
		if (m_IsLoginSuccess)
		{
			if (m_EndProcessCallBack != null)
				m_EndProcessCallBack();
		}

		m_EndProcessCallBack = null;
		base.DestroyPopup();
	}

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = GameObject.Instantiate(Resources.Load("Prefabs/Popup/AccountPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<AccountPopupContentsUI>();
		m_ContentsUI.m_AccountPopup = this;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.AccountPopup);
	}

    void HideLoadingPopup(bool isOK)
    {
        HideLoadingPopup();
    }

    void HideLoadingPopup()
    {
        GL.Inst.HideLoadingPopup();
    }

	/// <summary>
	/// Credential login. callBack runs only on success, a failure calls nothing here, and no
	/// loading popup is shown.
	/// </summary>
	public void Login(string id, string pw, Action callBack)
	{
		GL.Inst.AccountMgr.Login(id, pw, delegate(bool isLoginSuccess)
		{
			if (isLoginSuccess)
				callBack();
		});
	}

	public void Login(GLEnum.LoginType loginType)
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.AccountMgr.Login(loginType, LoginCallBack);
	}

	/// <summary>
	/// Hides the loading popup shown by Login before checking the result. On failure the account
	/// popup stays open and nothing else happens.
	/// </summary>
	void LoginCallBack(bool isLogin)
	{
		GL.Inst.HideLoadingPopup();

		if (isLogin)
		{
			LoginSuccess();
		}
	}

	public void Link(GLEnum.LoginType loginType)
	{
		GL.Inst.ShowLoadingPopup();
		GL.Inst.AccountMgr.Link(loginType, LinkCallBack);
	}

	void LinkCallBack(bool isLogin)
	{
		GL.Inst.HideLoadingPopup();

		if (isLogin)
		{
			// Link success counts toward the quest condition tied to creating a game ID.
			DM.Inst.UserInfoData.CheckQuestEndCondition(GLEnum.QuestEndType.CreateGameID);
			// The scene relaunch happens only in the alert's callback, after the player responds
			// to it.
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.AccountLinkSuccessTitle, GLEnum.MessageStringType.AccountLinkSuccessMessage, (bool isOK) =>
			{
				GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.LogoScene, true);
			});
		}
	}

	/// <summary>
	/// The flag is read in DestroyPopup to decide whether the end callback runs.
	/// </summary>
	public void LoginSuccess()
	{
		m_IsLoginSuccess = true;
		HidePopup();
	}
}

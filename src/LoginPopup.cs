/*
 * Builds the login dialog from its prefab under the game UI root, with the saved login ID filled
 * in, an empty masked password field and localised labels. The login button trims the ID and
 * passes on only when both fields are non-empty and LoginCallBack is set. It hands the ID, the
 * password and OnLoginSuccess to the caller, which decides the outcome. Only a call of
 * OnLoginSuccess closes the popup from here, and it runs LoginSuccessCallBack after the hide.
 */
using System;
using UnityEngine;

/// <summary>
/// ID and password login for the publisher account. LoginCallBack does the login and calls back
/// only on success; the popup then closes and LoginSuccessCallBack follows.
/// </summary>
public class LoginPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 560f;
	private const float POPUP_HEIGHT = 380f;

	private GameObject m_ContentsUIObj;
	private GameObject m_LoginBtnObj;

	private UIInput m_IDInput;
	private UIInput m_PWInput;
	private UILabel m_IDTitleLabel;
	private UILabel m_PWTitleLabel;
	private UILabel m_LoginBtnLabel;

	public Action<string, string, Action> LoginCallBack;
	public Action LoginSuccessCallBack;

	public LoginPopup()
	{
		LoginCallBack = null;
		LoginSuccessCallBack = null;
	}

	protected override void InitVariables()
	{
		base.InitVariables();

		// Assigned after base.InitVariables so these sizes replace whatever the base set.
		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/LoginPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		Transform anchorM = m_ContentsUIObj.transform.Find("Anchor_MM/Offset");
		m_IDInput = anchorM.Find("IDInput/InputBGSprite").GetComponent<UIInput>();
		m_IDTitleLabel = anchorM.Find("IDInput/TitleLabel").GetComponent<UILabel>();
		m_PWInput = anchorM.Find("PWInput/InputBGSprite").GetComponent<UIInput>();
		m_PWTitleLabel = anchorM.Find("PWInput/TitleLabel").GetComponent<UILabel>();
		m_LoginBtnObj = anchorM.Find("LoginBtn").gameObject;
		m_LoginBtnLabel = m_LoginBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();

		// Runs last, once this popup's own objects, m_PopupPanelObj among them, are found.
		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		GL.Inst.InstallButtonMsg(m_LoginBtnObj, gameObject, "OnLoginBtnClick");

		ConfigData configData = DM.Inst.ConfigData;
		// Only the ID is remembered between sessions; the password always starts blank and is
		// masked.
		m_IDInput.value = configData.LoginID;
		m_PWInput.value = string.Empty;
		m_PWInput.inputType = UIInput.InputType.Password;
		m_IDTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptID);
		m_PWTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptPW);
		m_LoginBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Login);

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.LoginPopup);
	}

	private void OnLoginBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The ID is trimmed but the password is taken exactly as typed, so its spaces count. An
		// empty field or a missing LoginCallBack makes the click do nothing beyond the sound.
		string id = m_IDInput.value.Trim();
		string pw = m_PWInput.value;
		if (id.Length == 0 || pw.Length == 0 || LoginCallBack == null)
			return;

		// OnLoginSuccess is the continuation the caller invokes when its login succeeds.
		LoginCallBack(id, pw, OnLoginSuccess);
	}

	private void OnLoginSuccess()
	{
		// The popup is hidden before LoginSuccessCallBack runs, so the follow-up step starts with
		// this popup gone.
		HidePopup();
		if (LoginSuccessCallBack != null)
			LoginSuccessCallBack();
	}
}

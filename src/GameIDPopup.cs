using UnityEngine;

/// <summary>
/// Changes the password and e-mail of the logged-in game ID. The contents check the input and
/// hand it to OnInputBtnClick, which sends the change and closes the popup when it went through.
/// </summary>
public class GameIDPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 620f;
	private const float POPUP_HEIGHT = 520f;

	private GameObject m_ContentsUIObj;
	private GameIDPopupContentsUI m_ContentsUI;

	private string m_InputPW;

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	/// <summary>
	/// isOK false is the cancel button. The ID is not sent: only password and e-mail can change.
	/// </summary>
	public void OnInputBtnClick(bool isOK, string inputID, string inputPW, string inputEmail)
	{
		if (isOK == false)
		{
			HidePopup();
			return;
		}

		m_InputPW = inputPW;
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.ChangeGameIDInfo(inputPW, inputEmail, ChangeGameIDInfoCallBack);
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GameIDPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<GameIDPopupContentsUI>();
		m_ContentsUI.m_GameIDPopup = this;
		m_ContentsUI.m_UserInfoData = DM.Inst.UserInfoData;
		m_ContentsUI.m_ManageInfoData = DM.Inst.ManageData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OptEditGameIDInfo);
	}

	/// <summary>
	/// The stored login password follows the change, so the next automatic login still works.
	/// </summary>
	private void ChangeGameIDInfoCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData) == false)
			return;

		GL.Inst.HideLoadingPopup();

		ChangeGameIDInfoCBData changeCBData = cbData as ChangeGameIDInfoCBData;
		if (changeCBData.ChangeResCode == 0)
		{
			DM.Inst.ConfigData.LoginPW = m_InputPW;
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ChangeGameIDInfoSuccessTitle, GLEnum.MessageStringType.ChangeGameIDInfoSuccessMessage);
			HidePopup();
		}
		else
		{
			GL.Inst.ShowNoResCodeAlertPopup();
		}
	}
}

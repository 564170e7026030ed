using System;
using UnityEngine;

/// <summary>
/// Guild creation popup. The contents UI collects the name, description and mark and calls
/// OnCreateBtnClick; with ok the guild is created on the server. CreateEndingCallBack is told on
/// destroy whether a guild was created.
/// </summary>
public class GuildCreatePopup : ScalablePopupBase
{
	// 생성 결과 콜백
	public Action<bool>					CreateEndingCallBack;

	private bool						m_IsCreated;

	private UserInfoData				m_UserInfoData;
	private GuildData.GuildCodeData		m_GuildCodeData;
	private GameObject					m_ContentsUIObj;
	private GuildCreatePopupContentsUI	m_ContentsUI;

	public GuildCreatePopup()
	{
		m_IsCreated = false;
		m_UserInfoData = DM.Inst.UserInfoData;
		m_GuildCodeData = DM.Inst.GuildCodeData;
	}

	public override void DestroyPopup()
	{
		Action<bool> callBack = CreateEndingCallBack;
		CreateEndingCallBack = null;
		if (callBack != null)
		{
			callBack(m_IsCreated);
		}

		base.DestroyPopup();
	}

	/// <summary>
	/// ok false closes the popup; ok true sends the create request.
	/// </summary>
	public void OnCreateBtnClick(bool ok, string guildName, string description, int markID)
	{
		if (ok == false)
		{
			ClosePopup();
			return;
		}

		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.CreateGuild(guildName, description, markID, CreateGuildCallBack);
	}

	private void CreateGuildCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			// Codes other than 0 are taken in the order of the guild creation messages.
			CreateGuildCBData realCBData = cbData as CreateGuildCBData;
			switch (realCBData.CreateResCode)
			{
				case 0:
					GL.Inst.ShowInstantMessage(GLEnum.MessageStringType.GuildCreateSuccessMessage);
					m_IsCreated = true;
					ClosePopup();
					break;
				case 1:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildCreateAlreadyTitle, GLEnum.MessageStringType.GuildCreateAlreadyMessage);
					break;
				case 2:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildCreateExistedNameTitle, GLEnum.MessageStringType.GuildCreateExistedNameMessage);
					break;
				case 3:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildCreateAlreadyTitle, GLEnum.MessageStringType.GuildCreateBankruptcyMessage);
					break;
				case 4:
					GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.GuildCreateNotSelectMarkTitle, GLEnum.MessageStringType.GuildCreateMarkInvalidMessage);
					break;
				default:
					GL.Inst.ShowNoResCodeAlertPopup();
					break;
			}
		}
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildCreatePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<GuildCreatePopupContentsUI>();
		m_ContentsUI.m_GuildCreatePopup = this;
		m_ContentsUI.m_GuildCreatePopupPanel = m_PopupPanel;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		m_ContentsUI.m_GuildCodeData = m_GuildCodeData;

		base.InitScripts();
	}
}

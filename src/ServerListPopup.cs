using System;
using UnityEngine;

/// <summary>
/// Server selection popup shown by LoginScene. The chosen server is handed to
/// ServerListEndingCallBack once, when the popup goes away; a popup cleared by a scene change
/// (language change) has its callback removed first.
/// </summary>
public class ServerListPopup : MiniFramePopupBase
{
	private const float						POPUP_WIDTH		= 900.0f;
	private const float						POPUP_HEIGHT	= 560.0f;

	private LoadServerConfigCBData			m_ServerConfigData;
	private ServerConfig.ServerData			m_SelectedServerData;
	private Action<ServerConfig.ServerData>	m_ServerListEndingCallBack;

	private GameObject						m_ContentsUIObj	= null;
	private ServerListPopupContentsUI		m_ContentsUI	= null;

	public ServerListPopup() : base()
	{
	}

	public LoadServerConfigCBData ServerConfigData
	{
		get { return m_ServerConfigData; }
		set { m_ServerConfigData = value; }
	}

	public ServerConfig.ServerData SelectedServerData
	{
		get { return m_SelectedServerData; }
		set { m_SelectedServerData = value; }
	}

	public Action<ServerConfig.ServerData> ServerListEndingCallBack
	{
		get { return m_ServerListEndingCallBack; }
		set { m_ServerListEndingCallBack = value; }
	}

	public override void DestroyPopup()
	{
		// Cleared before the call so the callback runs at most once.
		Action<ServerConfig.ServerData> callBack = m_ServerListEndingCallBack;
		m_ServerListEndingCallBack = null;

		if (callBack != null && m_SelectedServerData != null)
			callBack(m_SelectedServerData);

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
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ServerListPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<ServerListPopupContentsUI>();
		m_ContentsUI.m_ServerListPopup = this;
		m_ContentsUI.m_ServerListPopupPanel = m_PopupPanel;
		m_ContentsUI.m_ServerConfigData = m_ServerConfigData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ServerListPopup);
	}

	// The login cannot go on without a server, so the popup closes only once one is chosen.
	protected override void HidePopup()
	{
		if (m_SelectedServerData == null)
		{
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ServerSelectionTitle, GLEnum.MessageStringType.ServerSelectionMessage);
			return;
		}

		base.HidePopup();
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shown when a login answers that the account plays on several servers (LoginResCode 100): the
/// player picks one of m_LoginServerDataList. The chosen server ID, or -1 when the popup closes
/// without a choice, is handed to ServerListEndingCallBack once, when the popup goes away.
/// </summary>
public class LoginServerPopup : MiniFramePopupBase
{
	private const float					POPUP_WIDTH		= 900.0f;
	private const float					POPUP_HEIGHT	= 560.0f;

	public List<LoginServerData>		m_LoginServerDataList;

	private int							m_SelectedServerID = -1;
	private Action<int>					m_ServerListEndingCallBack;

	private GameObject					m_ContentsUIObj	= null;
	private LoginServerPopupContentsUI	m_ContentsUI	= null;

	public LoginServerPopup() : base()
	{
	}

	/// <summary>
	/// The server the player picked; -1 until one is picked.
	/// </summary>
	public int SelectedServerID
	{
		get { return m_SelectedServerID; }
		set { m_SelectedServerID = value; }
	}

	public Action<int> ServerListEndingCallBack
	{
		get { return m_ServerListEndingCallBack; }
		set { m_ServerListEndingCallBack = value; }
	}

	public override void DestroyPopup()
	{
		// Cleared before the call so the callback runs at most once.
		Action<int> callBack = m_ServerListEndingCallBack;
		m_ServerListEndingCallBack = null;

		if (callBack != null)
			callBack(m_SelectedServerID);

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
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/LoginServerPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<LoginServerPopupContentsUI>();
		m_ContentsUI.m_LoginServerPopup = this;
		m_ContentsUI.m_LoginServerPopupPanel = m_PopupPanel;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.LoginServerPopup);
	}
}

/*
 * Shows a confirmation popup for buying or changing a guild mark and reports the user's choice
 * back to the caller. The caller sets the public fields before the popup loads. FindGameObjects
 * instantiates the prefab under the game UI root, and InitScripts attaches
 * GuildMarkPopupContentsUI and copies those fields into it. DestroyPopup passes the contents UI's
 * m_IsOK result to m_CloseAction.
 */
using System;
using UnityEngine;

public class GuildMarkPopup : ScalablePopupBase
{
	public enum GuildMarkPopupType
	{
		None = -1,
		Buy,
		Change
	}

	/// <summary>
	/// Chooses which strings the contents UI shows and what its OK button does; None matches
	/// neither case there.
	/// </summary>
	public GuildMarkPopupType		m_GuildMarkPopupType;
	public GuildData.GuildCodeData	m_GuildCodeData;
	public int						m_GuildMarkID;
	public int						m_ItemCost;
	public Action<bool>				m_CloseAction;

	GameObject						m_ContentsUIObj;

	// script
	GuildMarkPopupContentsUI		m_ContentsUI;

	//=============================================================
	// ScalablePopupBase
	//=============================================================
	public override void	LoadPopup()
	{
		base.LoadPopup();
	}
	public override void	LateLoadPopup()
	{
		base.LateLoadPopup();
	}
	public override void	DestroyPopup()
	{
		// The callback receives whatever m_IsOK the contents UI holds at destruction; with no
		// callback set, the result is dropped.
		if (m_CloseAction != null)
			m_CloseAction(m_ContentsUI.m_IsOK);

		base.DestroyPopup();
	}

	protected override void	FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildMarkPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}
	protected override void	InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<GuildMarkPopupContentsUI>();
		m_ContentsUI.m_GuildMarkPopup = this;
		m_ContentsUI.m_GuildMarkPopupType = m_GuildMarkPopupType;
		m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
		m_ContentsUI.m_GuildMarkID = m_GuildMarkID;
		m_ContentsUI.m_ItemCost = m_ItemCost;
		base.InitScripts();
	}
}

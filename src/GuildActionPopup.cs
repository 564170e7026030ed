/*
 * Loads the GuildActionPopup prefab under the game UI root and adds a GuildActionPopupContentsUI
 * to its ContentsUI child. InitScripts hands the popup's public fields and the guild code data to
 * that contents script. DestroyPopup reports the contents' m_IsOK to m_PopupCloseCallBack before
 * the base teardown runs.
 */
using System;
using UnityEngine;

/// <summary>
/// Guild diplomacy confirmation (Send, Recv) or war side choice (Attack, Defense). The caller fills
/// the public fields after ShowPopup; m_PopupCloseCallBack gets the contents' OK flag when the
/// popup is destroyed.
/// </summary>
public class GuildActionPopup : ScalablePopupBase
{
	public enum ActionType
	{
		Send,
		Recv,
		Attack,
		Defense,
	}

	public ActionType						m_ActionType;
	public GLEnum.GuildDiplomacyReqType		m_GuildDiplomacyRequest;
	public GuildData.IGuild							m_FromGuildData;
	public GuildData.IGuild							m_ToGuildData;
	public GuildData.GuildAllianceInfo		m_AllianceInfo;

	// 닫기 콜백 (OK 여부)
	public Action<bool>						m_PopupCloseCallBack;

	private GuildData.GuildCodeData			m_GuildCodeData;
	private GameObject						m_ContentsUIObj;
	private GuildActionPopupContentsUI		m_ContentsUI;

	public GuildActionPopup()
	{
		// Read once at construction and handed on to the contents in InitScripts.
		m_GuildCodeData = DM.Inst.GuildCodeData;
	}

	public override void DestroyPopup()
	{
		if (m_PopupCloseCallBack != null)
		{
			// Without a contents script, for example when InitScripts never ran, the callback gets
			// false.
			m_PopupCloseCallBack(m_ContentsUI != null && m_ContentsUI.m_IsOK);
		}

		// The callback runs first, so it fires while the popup's objects still exist.
		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		// The root and panel are set before base.FindGameObjects runs.
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildActionPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		// The fields are copied once here, so reassigning a public field of the popup after this
		// point does not reach the contents.
		m_ContentsUI = m_ContentsUIObj.AddComponent<GuildActionPopupContentsUI>();
		m_ContentsUI.m_GuildActionPopup = this;
		m_ContentsUI.m_GuildActionPopupPanel = m_PopupPanel;
		m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
		m_ContentsUI.m_ActionType = m_ActionType;
		m_ContentsUI.m_GuildDiplomacyRequest = m_GuildDiplomacyRequest;
		m_ContentsUI.m_FromGuildData = m_FromGuildData;
		m_ContentsUI.m_ToGuildData = m_ToGuildData;
		m_ContentsUI.m_AllianceInfo = m_AllianceInfo;

		base.InitScripts();
	}
}

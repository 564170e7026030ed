/*
 * Builds the chat black list popup from its prefab and hands the popup's data to a
 * ChattingBlackListPopupContentsUI added to the prefab's ContentsUI object, which does the listing
 * and unblocking.
 */
using System;
using UnityEngine;

/// <summary>
/// The chat black list: every blocked user with the day of blocking; checked users are unblocked
/// together. m_UpdateCallback is called when m_chattingUserData's user was among them.
/// </summary>
public class ChattingBlackListPopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 620f;
	private const float POPUP_HEIGHT = 560f;

	public ChattingUserData m_chattingUserData;
	public Action m_UpdateCallback;

	private GameObject m_ContentsUIObj;
	private ChattingBlackListPopupContentsUI m_ContentsUI;

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ChattingBlackListPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	/// <summary>
	/// The contents component is created and given its fields here, before the base call; its Start
	/// reads m_PopupPanel's depth, and its unblock step decides whether to run m_UpdateCallback.
	/// </summary>
	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<ChattingBlackListPopupContentsUI>();
		m_ContentsUI.m_BlackListPopup = this;
		m_ContentsUI.m_PopupPanel = m_PopupPanel;
		// Assigned once at setup: the contents keep the values these fields held when InitScripts
		// ran, so later assignments to this popup's fields do not reach them.
		m_ContentsUI.m_chattingUserData = m_chattingUserData;
		m_ContentsUI.m_UpdateCallback = m_UpdateCallback;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.ChattingBlackListPopup);
	}
}

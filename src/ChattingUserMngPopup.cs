using UnityEngine;

/// <summary>
/// Actions on a chat user (profile, private message, block, family and guild invitations). Set
/// m_chattingUserData before the popup loads.
/// </summary>
public class ChattingUserMngPopup : ScalablePopupBase
{
	public ChattingUserData					m_chattingUserData;

	private GameObject						m_ContentsUIObj;
	private ChattingUserMngPopupContentsUI	m_ContentsUI;

	public ChattingUserMngPopup()
	{
		m_chattingUserData = null;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/ChattingUserMngPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<ChattingUserMngPopupContentsUI>();
		m_ContentsUI.m_ChattingUserMngPopup = this;
		m_ContentsUI.m_chattingUserData = m_chattingUserData;

		base.InitScripts();
	}
}

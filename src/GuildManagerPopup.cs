using System;
using UnityEngine;

/// <summary>
/// Guild management popup: the contents UI shows the view chosen by m_GuildActionType (and
/// m_MemberID for an appointment). GuildJoinChangeCallBack reports on destroy whether the guild
/// membership changed (SetJoinStatusChange) while the popup was open.
/// </summary>
public class GuildManagerPopup : ScalablePopupBase
{
	public GLEnum.GuildActionType		m_GuildActionType;
	public long							m_MemberID;
	// The other guild of the Diplomacy view.
	public GuildData.IDiplomacy			m_GuildDiplomacyData;

	// 가입 상태 변경 콜백
	public Action<bool>					GuildJoinChangeCallBack;

	private bool						m_IsJoinStatusChange;

	private UserInfoData				m_UserInfoData;
	private GuildData					m_GuildData;
	private GuildData.GuildCodeData		m_GuildCodeData;
	private GameObject					m_ContentsUIObj;
	private GuildManagerPopupContentsUI	m_ContentsUI;

	public GuildManagerPopup()
	{
		m_IsJoinStatusChange = false;
		m_UserInfoData = DM.Inst.UserInfoData;
		m_GuildData = DM.Inst.GuildData;
		m_GuildCodeData = DM.Inst.GuildCodeData;
	}

	public void SetJoinStatusChange()
	{
		m_IsJoinStatusChange = true;
	}

	public override void DestroyPopup()
	{
		if (GuildJoinChangeCallBack != null)
		{
			GuildJoinChangeCallBack(m_IsJoinStatusChange);
		}

		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildManagerPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<GuildManagerPopupContentsUI>();
		m_ContentsUI.m_GuildManagerPopup = this;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		m_ContentsUI.m_GuildData = m_GuildData;
		m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
		m_ContentsUI.m_GuildActionType = m_GuildActionType;
		m_ContentsUI.m_MemberID = m_MemberID;
		m_ContentsUI.m_GuildDiplomacyData = m_GuildDiplomacyData;

		base.InitScripts();
	}
}

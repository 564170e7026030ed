using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The guild popup. Its tabs depend on whether the player has joined a guild, which the contents
/// UI learns from MyGuildInfo and reports through RebuildTab: without a guild the list and the
/// invitations, with one the guild's info, members, status and management (the frame holds four
/// tabs). Tab titles and tips are looked up by GuildListType value.
/// </summary>
public class GuildListPopup : TabbedFramePopupBase
{
	private GameObject					m_ContentsUIObj = null;
	private GuildListPopupContentsUI	m_ContentsUI = null;

	private GLEnum.GuildListType		m_ActivatedTab = GLEnum.GuildListType.None;
	private List<GLEnum.GuildListType>	m_TabList = null;
	// RebuildTab's state until the frame is loaded (null: not asked yet).
	private bool?						m_PendingJoinedGuild = null;

	private UserInfoData				m_UserInfoData = null;
	private GuildData					m_GuildData = null;
	private GuildData.GuildCodeData		m_GuildCodeData = null;

	public GuildListPopup()
	{
		m_TabList = new List<GLEnum.GuildListType>();
		m_UserInfoData = DM.Inst.UserInfoData;
		m_GuildData = DM.Inst.GuildData;
		m_GuildCodeData = DM.Inst.GuildCodeData;
	}

	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// Removed again in DestroyPopup, or the guild data would keep calling a destroyed UI.
		m_GuildData.MyGuildDataUpdateCallBack += m_ContentsUI.UpdateGuildInfoUI;
		m_GuildData.MyGuildNoticeUpdateCallBack += m_ContentsUI.UpdateGuildNoticeUI;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		m_GuildData.MyGuildDataUpdateCallBack -= m_ContentsUI.UpdateGuildInfoUI;
		m_GuildData.MyGuildNoticeUpdateCallBack -= m_ContentsUI.UpdateGuildNoticeUI;

		base.DestroyPopup();
	}

	/// <summary>
	/// Setting a tab stores it first (the contents UI reads it back while it builds), then shows
	/// it. Before the tabs are built, or for a tab not among them, only the value is kept.
	/// </summary>
	public GLEnum.GuildListType ActiveTab
	{
		get
		{
			return m_ActivatedTab;
		}
		set
		{
			m_ActivatedTab = value;

			int index = m_TabList.IndexOf(value);
			if (m_LoadPopupComplete && index >= 0)
			{
				m_CommonFrameUI.ActiveTab = index;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildListPopup, (int)value);
				m_ContentsUI.ActiveTab = value;
			}
		}
	}

	/// <summary>
	/// Rebuilds the tabs for the player's guild state and shows the kept tab if it is among them,
	/// otherwise the first one.
	/// </summary>
	public void RebuildTab(bool hasJoinedGuild)
	{
		if (!m_LoadPopupComplete)
		{
			m_PendingJoinedGuild = hasJoinedGuild;
			return;
		}

		m_TabList.Clear();
		if (hasJoinedGuild)
		{
			m_TabList.Add(GLEnum.GuildListType.GuildInfo);
			m_TabList.Add(GLEnum.GuildListType.GuildMember);
			m_TabList.Add(GLEnum.GuildListType.GuildStatus);
			m_TabList.Add(GLEnum.GuildListType.GuildManage);
		}
		else
		{
			m_TabList.Add(GLEnum.GuildListType.GuildList);
			m_TabList.Add(GLEnum.GuildListType.GuildInvite);
		}

		string[] tabTitles = new string[m_TabList.Count];
		for (int i = 0; i < m_TabList.Count; i++)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.GuildListPopup, (int)m_TabList[i]);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		ActiveTab = m_TabList.Contains(m_ActivatedTab) ? m_ActivatedTab : m_TabList[0];
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildListPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;

		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<GuildListPopupContentsUI>();
		m_ContentsUI.m_GuildPopup = this;
		m_ContentsUI.m_GuildPopupPanel = m_PopupPanel;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		m_ContentsUI.m_GuildData = m_GuildData;
		m_ContentsUI.m_GuildCodeData = m_GuildCodeData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildListPopup);
		// No tab shows until the guild state is known.
		m_CommonFrameUI.TabTitles = new string[0];

		if (m_PendingJoinedGuild.HasValue)
		{
			RebuildTab(m_PendingJoinedGuild.Value);
			m_PendingJoinedGuild = null;
		}
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (index >= 0 && index < m_TabList.Count)
		{
			ActiveTab = m_TabList[index];
		}
	}
}

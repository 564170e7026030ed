/*
 * Builds the diplomacy popup from its prefab and adds a contents component that gets the user and
 * guild data read from DM.Inst. The popup holds the chosen tab as a GuildDiplomacyType, and
 * m_TabIndexDict maps that type to the frame's tab index. That map is filled once in
 * SetCommonFrameUIData. Both a tab click and the ActiveTab setter go through the map, so the
 * frame, the contents and the tip all show the same tab.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guild diplomacy popup with four tabs (guild list, embassy, diplomacy, dependency). ActiveTab
/// may be set right after ShowPopup; it is applied once the frame has loaded.
/// </summary>
public class GuildDiplomacyPopup : TabbedFramePopupBase
{
	private GameObject						m_ContentsUIObj;
	private GuildDiplomacyPopupContentsUI	m_ContentsUI;

	private UserInfoData					m_UserInfoData;
	private GuildData						m_GuildData;
	private GuildData.GuildCodeData			m_GuildCodeData;

	// The tab index is the GuildDiplomacyType value.
	private Dictionary<GLEnum.GuildDiplomacyType, int> m_TabIndexDict;
	private GLEnum.GuildDiplomacyType		m_ActivatedTab;

	public GuildDiplomacyPopup() : base()
	{
		m_UserInfoData = DM.Inst.UserInfoData;
		m_GuildData = DM.Inst.GuildData;
		m_GuildCodeData = DM.Inst.GuildCodeData;
		m_ActivatedTab = GLEnum.GuildDiplomacyType.None;

		m_TabIndexDict = new Dictionary<GLEnum.GuildDiplomacyType, int>();
	}

	public GLEnum.GuildDiplomacyType ActiveTab
	{
		get { return m_ActivatedTab; }
		set
		{
			m_ActivatedTab = value;

			// Before loading is done only the value is stored; SetCommonFrameUIData applies it.
			if (m_LoadPopupComplete)
			{
				int activeIndex = 0;
				// TryGetValue writes 0 to activeIndex when the key is absent, so None or any
				// unmapped value selects the frame's first tab, while the contents still get the
				// raw value.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out activeIndex);
				m_CommonFrameUI.ActiveTab = activeIndex;
				m_ContentsUI.ActiveTab = m_ActivatedTab;

				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildDiplomacyPopup, (int)m_ActivatedTab);
			}
		}
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/GuildDiplomacyPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<GuildDiplomacyPopupContentsUI>();
		m_ContentsUI.m_GuildDiplomacyPopup = this;
		m_ContentsUI.m_GuildDiplomacyPopupPanel = m_PopupPanel;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		m_ContentsUI.m_GuildData = m_GuildData;
		m_ContentsUI.m_GuildCodeData = m_GuildCodeData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.GuildDiplomacyPopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.GuildDiplomacyPopup, 0);

		// Count is used as the number of tabs, so the tab types must run from 0 to Count-1. Add
		// throws on a key that is already present, so this method may run only once per popup.
		int tabCount = (int)GLEnum.GuildDiplomacyType.Count;
		string[] tabTitles = new string[tabCount];
		for (int i = 0; i < tabCount; ++i)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.GuildDiplomacyPopup, i);
			m_TabIndexDict.Add((GLEnum.GuildDiplomacyType)i, i);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		// Assigning the value kept from before loading runs the setter, which applies it only when
		// m_LoadPopupComplete is set.
		if (m_ActivatedTab != GLEnum.GuildDiplomacyType.None)
			ActiveTab = m_ActivatedTab;
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Looks for the type whose index matches the clicked one; an index with no entry only
		// plays the sound.
		foreach (var key in m_TabIndexDict.Keys)
		{
			if (m_TabIndexDict[key] == index)
			{
				ActiveTab = key;
				break;
			}
		}
	}
}

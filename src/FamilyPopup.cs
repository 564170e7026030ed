/*
 * Hosts the family contents UI in the tabbed frame and keeps the active tab in step between the
 * frame and the contents. SetCommonFrameUIData fills the tab titles and the FamilyType-to-index
 * map, then reapplies any tab stored before loading. OnTabBtnClick maps a clicked index back to
 * its FamilyType and sets it through ActiveTab in the same way. The contents UI receives the user
 * and manage data that the constructor takes from DM.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Family popup with two tabs (family list, family requests). ActiveTab may be set right after
/// ShowPopup; it is applied once the frame has loaded. DataChangeCallBack runs on destroy when the
/// contents reported a change (IsDataChange).
/// </summary>
public class FamilyPopup : TabbedFramePopupBase
{
	private GameObject					m_ContentsUIObj;
	private FamilyPopupContentsUI		m_ContentsUI;

	private UserInfoData				m_UserInfoData;
	private ManageInfoData				m_ManageInfoData;

	// The tab index is the FamilyType value.
	private Dictionary<GLEnum.FamilyType, int> m_TabIndexDict;
	/// <summary>
	/// None means no tab was requested, so SetCommonFrameUIData leaves the frame's default tab.
	/// </summary>
	private GLEnum.FamilyType			m_ActivatedTab;

	private bool						m_IsDataChange;
	/// <summary>
	/// Called at most once, from DestroyPopup, which also clears it.
	/// </summary>
	private Action						m_DataChangeCallBack;

	public FamilyPopup() : base()
	{
		m_UserInfoData = DM.Inst.UserInfoData;
		m_ManageInfoData = DM.Inst.ManageData;
		m_ActivatedTab = GLEnum.FamilyType.None;
		m_TabIndexDict = new Dictionary<GLEnum.FamilyType, int>();
		m_IsDataChange = false;
	}

	public bool IsDataChange
	{
		get { return m_IsDataChange; }
		set { m_IsDataChange = value; }
	}

	public Action DataChangeCallBack
	{
		get { return m_DataChangeCallBack; }
		set { m_DataChangeCallBack = value; }
	}

	public GLEnum.FamilyType ActiveTab
	{
		get { return m_ActivatedTab; }
		set
		{
			m_ActivatedTab = value;

			// Before loading is done only the value is stored; SetCommonFrameUIData applies it.
			if (m_LoadPopupComplete)
			{
				int activeIndex = 0;
				// A FamilyType missing from the map leaves activeIndex at 0, the first tab,
				// because TryGetValue sets its out value to default when the key is not found.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out activeIndex);
				m_CommonFrameUI.ActiveTab = activeIndex;
				m_ContentsUI.ActiveTab = m_ActivatedTab;

				// The tip is chosen by the FamilyType value; the first tip set in
				// SetCommonFrameUIData uses 0.
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.FamilyPopup, (int)m_ActivatedTab);
			}
		}
	}

	public override void DestroyPopup()
	{
		// The callback runs only if the contents set IsDataChange. It is cleared either way, so
		// the destroyed popup keeps no reference to the caller's delegate.
		if (m_IsDataChange && m_DataChangeCallBack != null)
		{
			m_DataChangeCallBack();
		}
		m_DataChangeCallBack = null;

		base.DestroyPopup();
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/FamilyPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}

	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<FamilyPopupContentsUI>();
		m_ContentsUI.m_FamilyPopup = this;
		m_ContentsUI.m_FamilyPopupPanel = m_PopupPanel;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		m_ContentsUI.m_ManageInfoData = m_ManageInfoData;

		base.InitScripts();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.FamilyPopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.FamilyPopup, 0);

		int tabCount = (int)GLEnum.FamilyType.Count;
		string[] tabTitles = new string[tabCount];
		for (int i = 0; i < tabCount; ++i)
		{
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.FamilyPopup, i);
			// Dictionary.Add throws on a repeated key, so this loop must run only once per popup;
			// the map is filled here and never cleared.
			m_TabIndexDict.Add((GLEnum.FamilyType)i, i);
		}
		m_CommonFrameUI.TabTitles = tabTitles;

		if (m_ActivatedTab != GLEnum.FamilyType.None)
			ActiveTab = m_ActivatedTab;
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Searches the map for the clicked index; the first matching type wins, and an index with
		// no type changes nothing.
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

/*
 * Drives a tabbed ranking popup: it loads the popup prefab, attaches a RankingListPopupContentsUI
 * to its ContentsUI child, and passes the shared user and guild data to it. SetCommonFrameUIData
 * creates two tabs and maps each RankingListType to its tab index. The ActiveTab property is the
 * one path that switches tabs, updating the frame's tab, the contents and the tip text together. A
 * tab chosen before loading finishes is stored and reapplied once the frame data is set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RankingListPopup.
/// 
/// <para>설  명: 랭킹 리스트 팝업</para>
///  
/// </summary>


public class RankingListPopup : TabbedFramePopupBase
{
	GameObject m_ContentsUIObj;
	RankingListPopupContentsUI m_ContentsUI;
		
	/// <summary>
	/// None marks that no tab has been requested yet.
	/// </summary>
	GLEnum.RankingListType m_ActivatedTab = GLEnum.RankingListType.None;
	Dictionary<GLEnum.RankingListType, int> m_TabIndexDict;

	UserInfoData m_UserInfoData;
	GuildData m_GuildData;
	GuildData.GuildCodeData m_GuildCodeData;

	#region 초기화/해제
	public RankingListPopup()
	{
		m_TabIndexDict = new Dictionary<GLEnum.RankingListType, int>();
		
		// Snapshots the shared data objects at construction time and hands them to the contents UI
		// in InitScripts.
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
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup()
	{
		base.DestroyPopup();
	}

	public GLEnum.RankingListType ActiveTab
	{
		set
		{
			m_ActivatedTab = value;

			// Before loading completes, the value is only stored; SetCommonFrameUIData reapplies
			// it later.
			if(m_LoadPopupComplete)
			{
				int tabIndex = 0;
				// An unmapped type leaves tabIndex at 0, so the first tab is selected.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIndex);

				m_CommonFrameUI.ActiveTab = tabIndex;
				m_ContentsUI.ActiveTab = m_ActivatedTab;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.RankingListPopup, (int)m_ActivatedTab);
			}
		}
		get
		{
			return m_ActivatedTab;
		}
	}
	#endregion
	
	protected override void FindGameObjects()
	{	
		// The prefab must be loaded and parented before the child lookups and before
		// base.FindGameObjects runs.
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/RankingListPopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		
		base.FindGameObjects();
	}
	
	protected override void InitScripts()
	{	
		// The contents component is added and given its references before base.InitScripts runs.
		m_ContentsUI = m_ContentsUIObj.AddComponent<RankingListPopupContentsUI>();
		
		m_ContentsUI.m_RankingPopup = this;
		m_ContentsUI.m_RankingPopupPanel= m_PopupPanel;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		m_ContentsUI.m_GuildData = m_GuildData;
		m_ContentsUI.m_GuildCodeData = m_GuildCodeData;
		
		base.InitScripts();
	}
	
	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.RankingListPopup);
		m_CommonFrameUI.ActiveTipContents = false;
		
		const int TAB_COUNT = 2;
		string[] stringArray = new string[TAB_COUNT];
		
		for(int i=0; i<TAB_COUNT; i++)
		{
			stringArray[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.RankingListPopup, i);
			// The enum value i maps to tab index i; Dictionary.Add throws if this runs twice on
			// the same popup.
			m_TabIndexDict.Add((GLEnum.RankingListType)i, i);
		}
		
		m_CommonFrameUI.TabTitles = stringArray;
		
		if(m_ActivatedTab != GLEnum.RankingListType.None)
		{
			ActiveTab = m_ActivatedTab;
		}	
	}
	
	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		foreach(GLEnum.RankingListType rankingType in m_TabIndexDict.Keys)
		{
			// Reverse lookup from the clicked index; an index with no mapped type leaves the
			// active tab unchanged.
			if(m_TabIndexDict[rankingType] == index)
			{
				ActiveTab = rankingType;
				break;
			}
		}
	}
}

/*
 * Builds the three-tab info popup for a selected land's building. It loads the popup prefab under
 * the game UI root, attaches a HellgateInfoPopupContentsUI to its ContentsUI child and hands that
 * component the user and land data. LateLoadPopup subscribes the contents UI to shrine quest,
 * exploration and building-status callbacks, and DestroyPopup removes the same five handlers. Tab
 * changes flow through ActiveTab, which maps the tab type to a frame tab index, updates the tip
 * and forwards the type to the contents UI.
 */
using System;
using System.Collections.Generic;

public class HellgateInfoPopup : TabbedFramePopupBase
{
	private UnityEngine.GameObject		m_ContentsUIObj = null;
	private HellgateInfoPopupContentsUI	m_ContentsUI = null;
	/// <summary>
	/// Must be set before InitScripts copies it to the contents UI and before SetCommonFrameUIData
	/// reads its Building.
	/// </summary>
	private TerritoryData.LandData		m_SelectedLandData = null;
	private GLEnum.HellgateInfoType		m_ActivatedTab;
	/// <summary>
	/// Maps tab type to frame tab index; SetCommonFrameUIData fills it with Add, so a second call
	/// would throw on duplicate keys.
	/// </summary>
	private Dictionary<GLEnum.HellgateInfoType, int> m_TabIndexDict = null;
	private UserInfoData				m_UserInfoData = null;

	public HellgateInfoPopup()
	{
		m_UserInfoData = DM.Inst.UserInfoData;
		m_SelectedLandData = null;
		m_ActivatedTab = GLEnum.HellgateInfoType.None;
		m_TabIndexDict = new Dictionary<GLEnum.HellgateInfoType, int>();
	}

	public TerritoryData.LandData SelectedLandData
	{
		set { m_SelectedLandData = value; }
		get { return m_SelectedLandData; }
	}
	
	public override void LoadPopup()
	{
		base.LoadPopup();
	}
	
	public override void LateLoadPopup()
	{
		// Needs m_ContentsUI, which InitScripts assigns, so the subscriptions depend on
		// InitScripts having run first.
		m_UserInfoData.ShrineQuestListUpdatedCallBack += m_ContentsUI.ResetShrineQuestListItem;
		m_UserInfoData.ShrineQuestDataUpdatedCallBack += m_ContentsUI.UpdateItemUIStates;
		
		m_UserInfoData.ShrineExplorationUpdatedCallBack += m_ContentsUI.ResetShrineExploreListItem;
		m_UserInfoData.CurrTerritoryData.ShrineExplorationDataUpdateCallBack += m_ContentsUI.UpdateShrineExploreListItem;

		m_UserInfoData.CurrTerritoryData.TerritoryBuildingStatusChangedCallBack += m_ContentsUI.BuildingStatusChanged;
		
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup()
	{
		// Removes exactly the handlers added in LateLoadPopup, so data updates stop reaching the
		// contents UI after the popup is gone.
		m_UserInfoData.ShrineQuestListUpdatedCallBack -= m_ContentsUI.ResetShrineQuestListItem;
		m_UserInfoData.ShrineQuestDataUpdatedCallBack -= m_ContentsUI.UpdateItemUIStates;
		
		m_UserInfoData.ShrineExplorationUpdatedCallBack -= m_ContentsUI.ResetShrineExploreListItem;
		m_UserInfoData.CurrTerritoryData.ShrineExplorationDataUpdateCallBack -= m_ContentsUI.UpdateShrineExploreListItem;

		m_UserInfoData.CurrTerritoryData.TerritoryBuildingStatusChangedCallBack -= m_ContentsUI.BuildingStatusChanged;
		
		base.DestroyPopup();
	}

	public GLEnum.HellgateInfoType ActiveTab
	{
		set
		{
			m_ActivatedTab = value;
			// Before loading completes, only the value is stored. SetCommonFrameUIData reapplies
			// it once the tab titles and the index map exist.
			if (m_LoadPopupComplete)
			{
				int tabIdx = 0;
				// For a type not in the map, such as None, tabIdx comes back 0 and the frame shows
				// the first tab.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out tabIdx);
				m_CommonFrameUI.ActiveTab = tabIdx;
				m_ContentsUI.ActiveTab = m_ActivatedTab;
				// The State tab reuses the building's own tip; the other tabs look up a localized
				// tip keyed by the tab's integer value.
				if (m_ActivatedTab == GLEnum.HellgateInfoType.State)
				{
					m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;
				}
				else
				{
					m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.HellgateInfoPopup, (int)m_ActivatedTab);
				}
			}
		}
		get { return m_ActivatedTab; }
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Popup/HellgateInfoPopup")) as UnityEngine.GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
		
		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;

		base.FindGameObjects();
	}
	
	protected override void InitScripts()
	{
		m_ContentsUI = m_ContentsUIObj.AddComponent<HellgateInfoPopupContentsUI>();
		m_ContentsUI.m_InfoPopup = this;
		m_ContentsUI.m_InfoPopupPanel = m_PopupPanel;
		m_ContentsUI.m_UserInfoData = m_UserInfoData;
		m_ContentsUI.m_SelectedLandData = m_SelectedLandData;

		base.InitScripts();
	}
	
	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = m_SelectedLandData.Building.Name;
		m_CommonFrameUI.Tip = m_SelectedLandData.Building.Tip;
		
		// Tab types are cast from 0, 1 and 2, so the map is an identity: type 1 maps to frame
		// index 1.
		int tabCount = 3;
		System.String[] titles = new System.String[tabCount];
		for (int i = 0; i < tabCount; ++i)
		{
			titles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.HellgateInfoPopup, i);
			m_TabIndexDict.Add((GLEnum.HellgateInfoType)i, i);
		}
		m_CommonFrameUI.TabTitles = titles;
		
		// Re-runs the setter so that a tab chosen before the frame was ready gets applied.
		if (m_ActivatedTab != GLEnum.HellgateInfoType.None)
		{
			ActiveTab = m_ActivatedTab;
		}
	}

	protected override void OnTabBtnClick(int index)
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		// Reverse lookup from frame index to tab type; an index with no entry leaves the active
		// tab unchanged.
		foreach (GLEnum.HellgateInfoType keyItr in m_TabIndexDict.Keys)
		{
			if (m_TabIndexDict[keyItr] == index)
			{
				ActiveTab = keyItr;
				break;
			}
		}
	}
}

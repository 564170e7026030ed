/*
 * Builds a two-tab popup that lists the player's territories and resource villages. Tab changes
 * are routed to a TerritoryListPopupContentsUI component, which this popup attaches to the
 * prefab's ContentsUI child. The base class drives setup through the overridden FindGameObjects,
 * InitScripts and SetCommonFrameUIData steps. The contents component is created in InitScripts,
 * and it must exist before LateLoadPopup subscribes it to data-update callbacks, which
 * DestroyPopup removes again. The chosen tab is kept in m_ActivatedTab and is forwarded to the
 * frame and contents only once m_LoadPopupComplete is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
//-----------------------------------------

public class TerritoryListPopup : TabbedFramePopupBase
{
	GameObject m_ContentsUIObj = null;
	TerritoryListPopupContentsUI m_ContentsUI = null;
	GLEnum.TerritoryListType m_ActivatedTab = GLEnum.TerritoryListType.None;
	
	/// <summary>
	/// Maps each tab type to its frame tab index. It is filled in SetCommonFrameUIData, where enum
	/// value i maps to index i.
	/// </summary>
	Dictionary<GLEnum.TerritoryListType, int> m_TabIndexDict = new Dictionary<GLEnum.TerritoryListType, int>();

	TerritoryData	m_TerritoryData;

	//-----------------------------------------
	public TerritoryListPopup() : base()
	{
		// Captures the current territory when the popup is constructed, and the contents component
		// later receives this same object. The requested tab is only stored here, because the
		// setter forwards it only after m_LoadPopupComplete is set.
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
		ActiveTab = GLEnum.TerritoryListType.TerritoryList;
	}

	//-----------------------------------------
	public override void LoadPopup()
	{
		base.LoadPopup();
	}

	public override void LateLoadPopup()
	{
		// Land-list changes rebuild the item list from scratch. Primary-territory, hero and action
		// changes only refresh the item UIs already shown.
		m_TerritoryData.UserInfoData.UserTerrKLandDataUpdatedCallBack += m_ContentsUI.ResetTerritoryItemList;
		m_TerritoryData.UserInfoData.PrimaryTerritoryUpdatedCallBack += m_ContentsUI.UpdateTerritoryItemList;
		m_TerritoryData.HeroDataUpdatedCallBack += m_ContentsUI.UpdateTerritoryItemList;
		m_TerritoryData.UserInfoData.ActionDataUpdatedCallBack += m_ContentsUI.UpdateTerritoryItemList;

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		// Removes exactly the handlers added in LateLoadPopup, so the data objects stop calling
		// into this popup's contents once it is gone.
		m_TerritoryData.UserInfoData.UserTerrKLandDataUpdatedCallBack -= m_ContentsUI.ResetTerritoryItemList;
		m_TerritoryData.UserInfoData.PrimaryTerritoryUpdatedCallBack -= m_ContentsUI.UpdateTerritoryItemList;
		m_TerritoryData.HeroDataUpdatedCallBack -= m_ContentsUI.UpdateTerritoryItemList;
		m_TerritoryData.UserInfoData.ActionDataUpdatedCallBack -= m_ContentsUI.UpdateTerritoryItemList;

		base.DestroyPopup();
	}

	public GLEnum.TerritoryListType ActiveTab
	{
		set
		{
			m_ActivatedTab = value;
			if(m_LoadPopupComplete)
			{
				int index = 0;
				// If the tab type has no entry, TryGetValue leaves index at 0, so the first frame
				// tab is selected.
				m_TabIndexDict.TryGetValue(m_ActivatedTab, out index);
				m_CommonFrameUI.ActiveTab = index;
				
				m_ContentsUI.ActiveTab = m_ActivatedTab;
				m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.TerritoryListPopup, (int)m_ActivatedTab);
			}
		}

		get
		{
			return m_ActivatedTab;
		}
	}

	protected override void FindGameObjects()
    {
        m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/TerritoryListPopup")) as GameObject;
        m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;
        
        m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
        m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
        
        base.FindGameObjects();
    }

    protected override void InitScripts()
    {
        // The contents component's references are set right after AddComponent and before its
        // Start runs, because Start reads m_TerritoryPopupPanel to set the item panel depth.
        m_ContentsUI = m_ContentsUIObj.AddComponent<TerritoryListPopupContentsUI>();
        m_ContentsUI.m_TerritoryPopup = this;
        m_ContentsUI.m_TerritoryPopupPanel = m_PopupPanel;
		m_ContentsUI.m_CurrTerritoryData = m_TerritoryData;

        base.InitScripts();
    }
    
    protected override void SetCommonFrameUIData()
    {
        m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.TerritoryListPopup);
		m_CommonFrameUI.Tip = GL.Inst.LocalStringMgr.GetPopupTipString(GLEnum.PopupType.TerritoryListPopup, 0);
		m_CommonFrameUI.TipSpace = 110f;

		// There are two tabs: enum values 0 and 1 are cast to TerritoryListType and mapped to tab
		// indices 0 and 1.
		int itemCount = 2;
        string[] tabTitles = new string[itemCount];
        for(int i = 0; i < itemCount; ++i)
        {
			tabTitles[i] = GL.Inst.LocalStringMgr.GetPopupTabTitle(GLEnum.PopupType.TerritoryListPopup, i);
			m_TabIndexDict.Add((GLEnum.TerritoryListType)i, i);
        }
        m_CommonFrameUI.TabTitles = tabTitles;

		// Reapplies a tab chosen earlier through the setter, so the frame, contents and tip follow
		// it.
		if(m_ActivatedTab != GLEnum.TerritoryListType.None)
		{
			ActiveTab = m_ActivatedTab;
		}
    }

    protected override void OnTabBtnClick(int index)
    {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// Looks up the tab type from the clicked frame index. An index with no matching entry
		// changes nothing.
		foreach(GLEnum.TerritoryListType tabType in m_TabIndexDict.Keys)
        {
            if(m_TabIndexDict[tabType] == index)
            {
                ActiveTab = tabType;
                break;
            }
        }
    }
}

/*
 * Fills the popup body for the active tab. The State tab shows a shared building info panel, the
 * Quest tab clones a quest-row template once per UserQuestData, and the Explore tab clones an
 * exploration-row template into a table. The owning popup sets the public fields before Start,
 * which then finds child objects, attaches the building info script and sizes the panels to the
 * screen width. Every tab switch first clears all rows and hides every section. The server-request
 * callbacks here only validate the reply and hide the loading popup; rows are built by the Reset
 * and Update methods that the popup subscribes to data callbacks, or from cached quest data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/HellgateInfoPopup/HellgateInfoPopupContentsUI")]
public class HellgateInfoPopupContentsUI : MonoBehaviour
{
	/// <summary>
	/// Assigned by HellgateInfoPopup.InitScripts. Start uses the panel depth and the popup's
	/// SelectedLandData, so these must be set before it runs.
	/// </summary>
	public HellgateInfoPopup	m_InfoPopup = null;
	public UIPanel				m_InfoPopupPanel = null;
	public UserInfoData			m_UserInfoData = null;
	public TerritoryData.LandData m_SelectedLandData = null;
	
	private UnityEngine.GameObject	m_InfoTabObj = null;
	private UnityEngine.GameObject	m_CommonBuildingStateUIObj = null;
	
	private UnityEngine.GameObject	m_ItemPanelObj = null;
	private UnityEngine.GameObject	m_QuestItemSrcObj = null;
	private UnityEngine.GameObject	m_ItemBGSpriteObj = null;

	private UnityEngine.GameObject	m_ExploreTabObj = null;
	private UnityEngine.GameObject	m_ExploreItemPanelObj = null;
	private UnityEngine.GameObject	m_ExploreTableObj = null;
	private UnityEngine.GameObject	m_ExploreItemSrcObj = null;
	private UnityEngine.GameObject	m_ExploreItemBGSpriteObj = null;
	
	private UnityEngine.GameObject	m_MessageUIObj = null;
	private UnityEngine.GameObject	m_MessageBGSpriteObj = null;
	private UnityEngine.GameObject	m_MessageLabelObj = null;
	
	private	UnityEngine.GameObject	m_ScrollBarUIObj = null;
	private UIPanel					m_ItemPanel = null;
	private UIScrollView			m_ItemDraggablePanel = null;
	private BoxCollider				m_ItemBGBoxCollider = null;	

	private UIPanel					m_ExploreItemPanel = null;
	private UIScrollView			m_ExploreItemDraggablePanel = null;
	private BoxCollider				m_ExploreItemBGBoxCollider = null;
	
	private UISprite				m_MessageBGSprite = null;
	private UILabel					m_MessageLabel = null;
	
	private List<HellgateQuestItemUI>	m_HellgateQuestItemUIList = null;
	/// <summary>
	/// Set when a quest list request is sent. ClearUIData resets it, and the ActiveTab setter
	/// clears before requesting, so each switch to the Quest tab sends a fresh request.
	/// </summary>
	private bool						m_IsQuestListLoaded = false;

	/// <summary>
	/// Last list read in SetExploreUIData; null until that first runs.
	/// </summary>
	private List<ShrineExplorationInfoData> m_ShrineExplorationInfoDataList = null;

	void Start()
	{			
		m_HellgateQuestItemUIList = new List<HellgateQuestItemUI>();
		m_ShrineExplorationInfoDataList = null;

		// The order matters: InitScripts and DoStretch use objects and components that
		// FindGameObjects looks up.
		FindGameObjects();
		InitScripts();
		DoStretch();
	}

	/// <summary>
	/// Rebuilds the quest rows only while the Quest tab is shown; on any other tab the update is
	/// ignored.
	/// </summary>
	public void ResetShrineQuestListItem()
	{
		switch (m_InfoPopup.ActiveTab)
		{
		case GLEnum.HellgateInfoType.Quest:
			ClearUIData();
			SetShrineQuestListItem();
			break;
		}
	}

	/// <summary>
	/// On the Explore tab this clears the rows and requests the list again instead of building
	/// rows; rows come from UpdateShrineExploreListItem and BuildingStatusChanged.
	/// </summary>
	public void ResetShrineExploreListItem()
	{
		switch (m_InfoPopup.ActiveTab)
		{
		case GLEnum.HellgateInfoType.Explore:
			ClearUIData();
			GetShrineExplorationUIData();
			break;
		}
	}

	public void UpdateShrineExploreListItem()
	{
		switch (m_InfoPopup.ActiveTab)
		{
		case GLEnum.HellgateInfoType.Explore:
			ClearUIData();
			SetExploreUIData();
			break;
		}
	}
	
	/// <summary>
	/// The returned object is dereferenced directly, so GetShrineQuestData must not return null. A
	/// null QuestData triggers a full list rebuild (Quest tab only); otherwise the row with a
	/// matching OrderedID gets the new data and every other row refreshes its state.
	/// </summary>
	public void UpdateItemUIStates(long orderedID)
	{
		UserQuestData currUserQuestData = m_UserInfoData.GetShrineQuestData(orderedID);
		
		if (currUserQuestData.QuestData == null)
		{
			ResetShrineQuestListItem();
			return;
		}
		
		foreach (HellgateQuestItemUI itemUI in m_HellgateQuestItemUIList)
		{
			if (itemUI.m_UserQuestData.OrderedID == orderedID)
			{
				itemUI.UpdateItemUI<UserQuestData>(currUserQuestData);
			}
			else
			{
				itemUI.UpdateItemUIState();
			}
		}
	}


	public void BuildingStatusChanged()
	{
		// GetComponent yields null until InitScripts has added the info script, hence the check.
		PopupCommonBuildingInfoUI commonBuildingInfoUI = m_CommonBuildingStateUIObj.GetComponent<PopupCommonBuildingInfoUI>();
		if (commonBuildingInfoUI != null) { commonBuildingInfoUI.UpdateUI(); }

		switch (m_InfoPopup.ActiveTab)
		{
		case GLEnum.HellgateInfoType.Explore:
			ClearUIData();
			SetExploreUIData();
			break;
		}
	}

	/// <summary>
	/// Write-only; this component reads the current tab back from m_InfoPopup.ActiveTab.
	/// </summary>
	public GLEnum.HellgateInfoType ActiveTab
	{
		set
		{
			// Clearing first leaves only the chosen section visible; None or any unlisted value
			// leaves everything hidden.
			ClearUIData();
			switch (value)
			{
			case GLEnum.HellgateInfoType.State:
				m_InfoTabObj.SetActive(true);
				break;
			case GLEnum.HellgateInfoType.Quest:
				RequestShrineQuestList();
				break;
			case GLEnum.HellgateInfoType.Explore:
				GetShrineExplorationUIData();
				break;
			default:
				break;
			}
		}
	}
	
	private void FindGameObjects()
	{
		// These paths must match the prefab hierarchy; if a child is missing, Find returns null
		// and the .gameObject access throws.
		m_InfoTabObj = transform.Find("Anchor_TL/Offset/InfoTab").gameObject;
		m_CommonBuildingStateUIObj = GL.Inst.LoadCommonBuildingInfoUI(m_InfoTabObj);
		m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
		
		m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
		m_QuestItemSrcObj = m_ItemPanelObj.transform.Find("QuestItemUI").gameObject;
		m_ItemBGSpriteObj = m_QuestItemSrcObj.transform.Find("BGSprite").gameObject;

		m_ExploreTabObj = transform.Find("Anchor_TL/Offset/ExploreTab").gameObject;
		m_ExploreItemPanelObj = m_ExploreTabObj.transform.Find("ItemPanel").gameObject;
		m_ExploreTableObj = m_ExploreItemPanelObj.transform.Find("Table").gameObject;
		m_ExploreItemSrcObj = m_ExploreItemPanelObj.transform.Find("ExploreItemUI").gameObject;
		m_ExploreItemBGSpriteObj = m_ExploreItemSrcObj.transform.Find("BGSprite").gameObject;

		m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
		m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
		m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;

		m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
		m_ItemBGBoxCollider = m_ItemBGSpriteObj.GetComponent<BoxCollider>();
		
		// Gives the quest list +1 and the explore list +2 depth over the popup panel, so both draw
		// above it.
		m_ItemPanel.depth = m_InfoPopupPanel.depth + 1;

		// The templates stay hidden, so each clone has to be activated explicitly.
		m_QuestItemSrcObj.SetActive(false);

		m_ExploreItemPanel = m_ExploreItemPanelObj.GetComponent<UIPanel>();
		m_ExploreItemPanel.depth = m_InfoPopupPanel.depth + 2;
		m_ExploreItemDraggablePanel = m_ExploreItemPanelObj.GetComponent<UIScrollView>();
		m_ExploreItemBGBoxCollider = m_ExploreItemBGSpriteObj.GetComponent<BoxCollider>();
		
		m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
		m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();

		m_ExploreItemSrcObj.SetActive(false);
	}
	
	private void InitScripts()
	{
		PopupCommonBuildingInfoUI commonBuildingInfoUI = m_CommonBuildingStateUIObj.AddComponent<PopupCommonBuildingInfoUI>();
		commonBuildingInfoUI.m_BuildingData = m_InfoPopup.SelectedLandData.Building;
		commonBuildingInfoUI.m_SelectedLandData = m_SelectedLandData;
		commonBuildingInfoUI.m_StretchXWidth = GL.Inst.UICameraScreenSize.x - 40.0f;
		commonBuildingInfoUI.m_ProfileClickCallBack = null;
	}
	
	private void DoStretch()
	{
		float stretchXWidth = GL.Inst.UICameraScreenSize.x;
		
		// In baseClipRegion, z is the clip width and x its center. Setting x to half the width
		// keeps the left edge at the panel origin: with a 1280-wide screen, z=1190 and x=595.
		Vector4 updatedRegion = m_ItemPanel.baseClipRegion;
		updatedRegion.z = GL.Inst.UICameraScreenSize.x - 90.0f;
		updatedRegion.x = updatedRegion.z / 2.0f;
		m_ItemPanel.baseClipRegion = updatedRegion;

		updatedRegion = m_ExploreItemPanel.baseClipRegion;
		updatedRegion.z = GL.Inst.UICameraScreenSize.x - 40.0f;
		updatedRegion.x = updatedRegion.z / 2.0f;
		m_ExploreItemPanel.baseClipRegion = updatedRegion;
		
		GL.Inst.StretchUIWidget(m_MessageBGSprite, stretchXWidth - 60.0f);
		GL.Inst.StretchUIWidget(m_MessageLabel, stretchXWidth - 100.0f);
	}
	
	private void ClearUIData()
	{
		// Removes all cloned rows and hides every section, so each tab starts from an empty view.
		m_IsQuestListLoaded = false;
		GL.Inst.DestroyChildren(m_ItemPanel.transform);
		GL.Inst.DestroyChildren(m_ExploreTableObj.transform);
		m_HellgateQuestItemUIList.Clear();
		m_InfoTabObj.SetActive(false);
		m_MessageUIObj.SetActive(false);
		m_ItemPanelObj.SetActive(false);
		m_ScrollBarUIObj.SetActive(false);
		m_ExploreTabObj.SetActive(false);
	}
	
	/// <summary>
	/// The Quest tab also shows the scroll bar only when the list is non-empty. Any other tab sets
	/// an empty string, and the message is still shown when isEmpty is true.
	/// </summary>
	private void ShowEmptyMessageUI(bool isEmpty)
	{
		System.String messageString = System.String.Empty;
		switch (m_InfoPopup.ActiveTab)
		{
		case GLEnum.HellgateInfoType.Quest:
			messageString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoQuestListMessage);
			m_ScrollBarUIObj.SetActive(!isEmpty);
			break;
		case GLEnum.HellgateInfoType.Explore:
			messageString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NoInfoExplorationListMessage);
			break;
		}
		m_MessageLabel.text = messageString;
		m_MessageUIObj.SetActive(isEmpty);
	}
	
	private void RequestShrineQuestList()
	{
		if (!m_IsQuestListLoaded)
		{
			m_IsQuestListLoaded = true;
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.ShrineQuestList(ShrineQuestListCallBack);
		}
		else
		{
			SetShrineQuestListItem();
		}
	}
	
	private void SetShrineQuestListItem()
	{
		List<UserQuestData> currUserDataList = m_UserInfoData.GetShrineQuestDataList();
		ShowEmptyMessageUI(currUserDataList.Count == 0);
		if (currUserDataList.Count == 0) { return; }
		
		// Row pitch is the template's y scale times its collider height. Row i sits i pitches
		// below the template: with scale 1 and height 100, row 2 sits at template y − 200.
		float itemSize = m_QuestItemSrcObj.transform.localScale.y *  m_ItemBGBoxCollider.size.y;
		GameObject tempObj = null;
		HellgateQuestItemUI tempItemUI = null;
		Vector3 targetLocalPos = Vector3.zero;
		
		for (int i = 0, iend = currUserDataList.Count; i < iend; ++i)
		{
			tempObj = UnityEngine.Object.Instantiate(m_QuestItemSrcObj) as GameObject;
			tempObj.transform.parent = m_QuestItemSrcObj.transform.parent;
			targetLocalPos = m_QuestItemSrcObj.transform.localPosition;
			targetLocalPos.y -= itemSize * i;
			tempObj.transform.localPosition = targetLocalPos;
			
			tempItemUI = tempObj.AddComponent<HellgateQuestItemUI>();
			tempItemUI.m_ContentsUI = this;
			// Rows take the clip width that DoStretch computed for the quest panel.
			tempItemUI.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
			tempItemUI.m_UserQuestData = currUserDataList[i];
			m_HellgateQuestItemUIList.Add(tempItemUI);
			
			tempObj.SetActive(true);
		}
		
		m_ItemPanelObj.SetActive(true);
		// Scrolls the list back to its start after the rebuild.
		m_ItemDraggablePanel.ResetPosition();
	}

	private void GetShrineExplorationUIData()
	{
		GL.Inst.ShowQLoadingPopup();
		GL.Inst.HttpNetMgr.ShrineExplorationList(ShrineExplorationListCallBack);
	}

	private void ShrineExplorationListCallBack(CommonCBData cbData)
	{
		// If the shared check fails, the method returns before hiding the loading popup. This
		// callback never builds rows itself.
		if (GL.Inst.CheckNTCommonCBData(cbData) == false)
		{
			return;
		}

		GL.Inst.HideLoadingPopup();
	}

	private void SetExploreUIData()
	{
		m_ShrineExplorationInfoDataList = m_UserInfoData.CurrTerritoryData.GetShrineExplorationDataList();

		// A null list and an empty list are treated the same and show the empty message.
		bool isEmptyList = (m_ShrineExplorationInfoDataList == null || (m_ShrineExplorationInfoDataList.Count == 0));
		ShowEmptyMessageUI(isEmptyList);
		if (isEmptyList == true)
		{
			return;
		}

		m_ExploreTabObj.SetActive(true);

		float itemSize = m_ExploreItemSrcObj.transform.localScale.y * m_ExploreItemBGBoxCollider.size.y;
		for (int i = 0, iend = m_ShrineExplorationInfoDataList.Count; i < iend; ++i)
		{
			// The clone is kept inactive while it is configured. Unity delays Awake and OnEnable
			// of the added component until activation, so its fields are already set when it
			// starts.
			GameObject clonedObj = NGUITools.AddChild(m_ExploreTableObj, m_ExploreItemSrcObj);
			clonedObj.SetActive(false);

			Vector3 targetLocalPos = clonedObj.transform.localPosition;
			// Assigned rather than offset, so each row is placed relative to the table's origin
			// regardless of where the template sits.
			targetLocalPos.y = -itemSize * i;
			clonedObj.transform.localPosition = targetLocalPos;
			HellgateExploreItemUI hellgateExploreItemUI = clonedObj.AddComponent<HellgateExploreItemUI>();
			hellgateExploreItemUI.m_StretchXWidth = m_ExploreItemPanel.baseClipRegion.z;
			hellgateExploreItemUI.m_ShrineExplorationInfoData = m_ShrineExplorationInfoDataList[i];

			hellgateExploreItemUI.m_TerritoryData = m_UserInfoData.CurrTerritoryData;
			clonedObj.SetActive(true);
		}
		
		m_ExploreItemDraggablePanel.ResetPosition();
	}

	private void ShowHellgateUserMngPopup()
	{
		GL.Inst.PopupMgr.ShowPopup<HellgateUserMngPopup>();
	}
	
	/// <summary>
	/// Like the exploration callback, it only validates and hides the loading popup; the quest rows
	/// are built later by ResetShrineQuestListItem.
	/// </summary>
	private void ShrineQuestListCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData) == false)
		{
			return;
		}
		
		GL.Inst.HideLoadingPopup();
	}
}

/*
 * Fills the popup's scrolling list through the RecyclerView base. One tab shows owned shrine and
 * territory lands, and the other shows resource villages. The first time either tab is shown, a
 * territory-list request is sent. Its callback only handles errors and a shrine redirect; the list
 * itself is built through ResetTerritoryItemList, which the popup subscribes to land-data updates.
 * Every tab switch or reset clears the panel and m_IsTerrItemLoad before rebuilding. After a
 * territory list is built, a coroutine scrolls the current territory toward the middle of the
 * view, and the sort button rebuilds the list after saving a new sort order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/TerritoryListPopup/TerritoryListPopupContentsUI")]
public class TerritoryListPopupContentsUI : RecyclerView
{
	/// <summary>
	/// Set by the popup right after AddComponent, before Start runs.
	/// </summary>
	public TerritoryListPopup		m_TerritoryPopup = null;
    public UIPanel					m_TerritoryPopupPanel = null;
	public TerritoryData				m_CurrTerritoryData = null;

    GameObject						m_ScrollBarUIObj = null;
    GameObject						m_ItemPanelObj = null;
    GameObject						m_MessageUIObj = null;
    GameObject						m_MessageBGSpriteObj = null;
    GameObject						m_MessageLabelObj = null;
	GameObject						m_TerrItemSrcObj = null;
	GameObject						m_TerrItemBGSpriteObj = null;
	GameObject						m_ResVilItemSrcObj = null;
	GameObject						m_ResVilItemBGSpriteObj = null;
	GameObject						m_SortButtonObj = null;
	GameObject						m_SortButtonLabelObj = null;

	UIPanel							m_ItemPanel = null;
    UIScrollView					m_ItemDraggablePanel = null;
    UISprite						m_MessageBGSprite = null;
    UILabel							m_MessageLabel = null;
	UILabel							m_SortButtonLabel = null;
	BoxCollider						m_TerrItemBGBoxCollider = null;
	BoxCollider						m_ResVilItemBGBoxCollider = null;

	/// <summary>
	/// Becomes true when the first request is sent and is never reset, so the list is requested at
	/// most once per component. Later tab switches build from local data even if the response has
	/// not yet arrived.
	/// </summary>
	bool							m_TerritoryListLoaded = false;
	/// <summary>
	/// Total height of the territory list, computed as item height times item count.
	/// FocusToCurrentItem uses it to decide whether to scroll.
	/// </summary>
	float							m_MaxPanelHeight = 0;
	KingdomActionData				m_KingdomActionData = null;
	/// <summary>
	/// True once SetRecyclerView has run for the current contents. ClearListItem resets it, so the
	/// next build creates the view again instead of updating it.
	/// </summary>
	bool							m_IsTerrItemLoad = false;

//-----------------------------------------
    void Start()
    {
		// Resets state, then finds objects, wires scripts and sizes the panel in that order, since
		// InitScripts and DoStretch use references that FindGameObjects sets.
		m_IsTerrItemLoad = false;
		m_KingdomActionData = DM.Inst.UserInfoData.KingdomActionData;
		m_MaxPanelHeight = 0;
		m_TerritoryListLoaded = false;
        FindGameObjects();
        InitScripts();
        DoStretch();
    }
	
	public GLEnum.TerritoryListType ActiveTab
	{
		set
		{
			// Each switch clears the old items first. A tab type other than the two cases leaves
			// the panel cleared and empty.
			ClearListItem();
		
			switch(value)
			{
				case GLEnum.TerritoryListType.TerritoryList:
					if(m_TerritoryListLoaded)
					{
						SetTerrListItem();
					}
					else
					{
						RequestTerritoryList();
					}
					break;

				case GLEnum.TerritoryListType.ResVilList:
					if(m_TerritoryListLoaded)
					{
						SetResVilListItem();
					}
					else
					{
						RequestTerritoryList();
					}
					break;
			}
		}
	}

	public void ResetTerritoryItemList()
	{
		ClearListItem();

		switch(m_TerritoryPopup.ActiveTab)
		{
			case GLEnum.TerritoryListType.TerritoryList:
			{
				SetTerrListItem();
				break;
			}

			case GLEnum.TerritoryListType.ResVilList:
			{
				SetResVilListItem();
				break;
			}
		}
	}

	public void UpdateTerritoryItemList()
	{
		switch(m_TerritoryPopup.ActiveTab)
		{
		case GLEnum.TerritoryListType.TerritoryList:
		{
			// Refreshes the existing item UIs without rebuilding them. The foreach casts every
			// element to the item class of the active tab, so the tab must match the rows
			// currently shown.
			foreach(TerritoryListItemUI data in ViewItemUIDataList)
			{
				data.UpdateUIData();
			}
			
			break;
		}
		case GLEnum.TerritoryListType.ResVilList:
		{
			foreach(TerritoryListResItemUI data in ViewItemUIDataList)
			{
				data.UpdateUIData();
			}
			
			break;
		}
		}
	}

//-----------------------------------------
    void FindGameObjects()
    {
        m_ScrollBarUIObj = transform.Find("Anchor_TR/Offset/ScrollBarUI").gameObject;
        m_ItemPanelObj = transform.Find("Anchor_TL/Offset/ItemPanel").gameObject;
        m_MessageUIObj = transform.Find("Anchor_TM/Offset/MessageUI").gameObject;
        m_MessageBGSpriteObj = m_MessageUIObj.transform.Find("BGSprite").gameObject;
        m_MessageLabelObj = m_MessageUIObj.transform.Find("LabelOffset/MessageLabel").gameObject;
		m_TerrItemSrcObj = m_ItemPanelObj.transform.Find("TerritoryItemUI").gameObject;
		m_TerrItemBGSpriteObj = m_TerrItemSrcObj.transform.Find("BGSprite").gameObject;
		m_ResVilItemSrcObj = m_ItemPanelObj.transform.Find("ResVilItemUI").gameObject;
		m_ResVilItemBGSpriteObj = m_ResVilItemSrcObj.transform.Find("BGSprite").gameObject;
		m_SortButtonObj = transform.Find("Anchor_TR/Offset/ButtonUI/SortButton").gameObject;
		m_SortButtonLabelObj = m_SortButtonObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_ItemPanel = m_ItemPanelObj.GetComponent<UIPanel>();
		m_ItemDraggablePanel = m_ItemPanelObj.GetComponent<UIScrollView>();
        m_MessageBGSprite = m_MessageBGSpriteObj.GetComponent<UISprite>();
        m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
		m_SortButtonLabel = m_SortButtonLabelObj.GetComponent<UILabel>();
		m_TerrItemBGBoxCollider = m_TerrItemBGSpriteObj.GetComponent<BoxCollider>();
		m_ResVilItemBGBoxCollider = m_ResVilItemBGSpriteObj.GetComponent<BoxCollider>();

		// Places the item panel one depth above the popup panel, so the rows draw over it.
		m_ItemPanel.depth = m_TerritoryPopupPanel.depth + 1;

		// Both item templates stay hidden, because they serve only as sources for the list rows.
		m_TerrItemSrcObj.SetActive(false);
		m_ResVilItemSrcObj.SetActive(false);
    }

    void InitScripts()
    {
		m_SortButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SortTerritory);

		GL.Inst.InstallButtonMsg(m_SortButtonObj, this.gameObject, "OnSortBtnClick");
    }

    void DoStretch()
    {
        float xScreenSize = GL.Inst.UICameraScreenSize.x;

		Vector4 panelClipRange = m_ItemPanel.baseClipRegion;
		// Clip width is the screen width minus 90, and its centre is half of that width. For
		// example, a 1280-wide screen gives width 1190 centred at 595.
		panelClipRange.z = xScreenSize - 90;
		panelClipRange.x = panelClipRange.z / 2;
		m_ItemPanel.baseClipRegion = panelClipRange;

		GL.Inst.StretchUIWidget(m_MessageBGSprite, xScreenSize - 60.0f);
		GL.Inst.StretchUIWidget(m_MessageLabel, xScreenSize - 100.0f);
    }

//-----------------------------------------
    void ClearListItem()
	{
		// Destroys the panel's current rows, then hides the scroll bar, item panel and empty
		// message. Clearing m_IsTerrItemLoad makes the next build start a fresh view.
		GL.Inst.DestroyChildren(m_ItemPanelObj.transform);
		m_IsTerrItemLoad = false;
        
        m_ScrollBarUIObj.SetActive(false);       
        m_ItemPanelObj.SetActive(false);       
        m_MessageUIObj.SetActive(false);        
    }

	//-----------------------------------------
	void SetTerrListItem()
	{
		// 영지 리스트
		List<KingdomData.LandData> landDataList = DM.Inst.UserInfoData.GetUserTerrKLandList(GLEnum.KingdomLandType.Shrine);
		// Shrine lands come first, and territory lands are appended after them in the same list.
		landDataList.AddRange(DM.Inst.UserInfoData.GetUserTerrKLandList(GLEnum.KingdomLandType.Territory));

		List<TerritoryListItemUI.TerritoryLandData> viewItemDataList = new List<TerritoryListItemUI.TerritoryLandData>();

		foreach(KingdomData.LandData data in landDataList)
		{
			viewItemDataList.Add(new TerritoryListItemUI.TerritoryLandData(data));
		}

		if(!m_IsTerrItemLoad)
		{
			m_IsTerrItemLoad = true;
			SetRecyclerView<TerritoryListItemUI.TerritoryLandData, TerritoryListItemUI>(m_ItemPanelObj, m_TerrItemSrcObj, m_ItemPanel.baseClipRegion.w, m_TerrItemBGBoxCollider.size.y, viewItemDataList, false);
		}
		else
		{
			UpdateRecyclerView<TerritoryListItemUI.TerritoryLandData, TerritoryListItemUI>(viewItemDataList, false);
		}
		
		// Finds the index of the first entry flagged IsCurrentTerritory. If no entry is flagged,
		// the index ends equal to the item count. For example, lands [A, B(current), C] give 1.
		int currTerrIndex = 0;
		foreach(TerritoryListItemUI.TerritoryLandData listData in viewItemDataList)
		{
			if(listData.m_KingdomLandData.IsCurrentTerritory)
				break;
			
			++currTerrIndex;
		}
		
		// For example, 6 items that are 80 units tall give 480.
		m_MaxPanelHeight = m_TerrItemBGBoxCollider.size.y * viewItemDataList.Count;

		// Focus starts after the rows are set up, and the coroutine waits a frame before
		// measuring.
		StartCoroutine(FocusToCurrentItem(m_TerrItemBGBoxCollider.size.y, currTerrIndex));
	}

	//-----------------------------------------
	void SetResVilListItem()
	{
		// Unlike the territory tab, this tab neither updates m_MaxPanelHeight nor starts the focus
		// coroutine.
		List<KingdomData.LandData> landDataList = DM.Inst.UserInfoData.GetUserTerrKLandResourceVilList();
		
		if(!m_IsTerrItemLoad)
		{
			m_IsTerrItemLoad = true;
			SetRecyclerView<KingdomData.LandData, TerritoryListResItemUI>(m_ItemPanelObj, m_ResVilItemSrcObj, m_ItemPanel.baseClipRegion.w, m_ResVilItemBGBoxCollider.size.y, landDataList);
		}
		else
		{
			UpdateRecyclerView<KingdomData.LandData, TerritoryListResItemUI>(landDataList, false);
		}
	}

//-----------------------------------------
	protected override void SetViewUIData<T, U>(U itemUIObj, T itemDataObj)
	{
		// Chooses the item type by the popup's active tab, so that tab must match the list being
		// built. Otherwise the as casts give null.
		switch(m_TerritoryPopup.ActiveTab)
		{
			case GLEnum.TerritoryListType.TerritoryList:
			{
				TerritoryListItemUI uiObj = itemUIObj as TerritoryListItemUI;
				TerritoryListItemUI.TerritoryLandData landData = itemDataObj as TerritoryListItemUI.TerritoryLandData;
				
				uiObj.m_ContentsUI = this;
				// Each row stretches to the clip width that DoStretch computed.
				uiObj.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
				uiObj.m_TerritoryLandData = landData;
				uiObj.m_KingdomLandData = landData.m_KingdomLandData;
				uiObj.m_TerritoryData = m_CurrTerritoryData;
				uiObj.m_KingdomActionData = m_KingdomActionData;

				break;
			}

			case GLEnum.TerritoryListType.ResVilList:
			{
				TerritoryListResItemUI uiObj = itemUIObj as TerritoryListResItemUI;
				KingdomData.LandData landData = itemDataObj as KingdomData.LandData;
				
				uiObj.m_ContentsUI = this;
				uiObj.m_StretchXWidth = m_ItemPanel.baseClipRegion.z;
				uiObj.m_KingdomLandData = landData;
				uiObj.m_KingdomActionData = m_KingdomActionData;
				break;
			}
		}
	}

	//-----------------------------------------
	protected override void ShowEmptyMessageUI(bool isEmpty)
	{
		// The message text is set for the active tab whether or not the list is empty. Only the
		// visibility depends on isEmpty: it shows either the message or the scroll bar.
		GLEnum.MessageStringType msg = GLEnum.MessageStringType.None;

		switch( m_TerritoryPopup.ActiveTab )
		{
			case GLEnum.TerritoryListType.TerritoryList:
			{
				msg = GLEnum.MessageStringType.NoInfoTerritoryMessage;
				break;
			}
			case GLEnum.TerritoryListType.ResVilList:
			{
				msg = GLEnum.MessageStringType.NoInfoResVilMessage;
				break;
			}
		}
		
		m_MessageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(msg);
		
        m_MessageUIObj.SetActive(isEmpty);
        m_ScrollBarUIObj.SetActive(!isEmpty);
	}

//-----------------------------------------
	IEnumerator FocusToCurrentItem(float itemHeight, int itemIndex)
	{
		// Waits one frame so that rows created in the current frame are included when the panel's
		// widget bounds are measured.
		yield return null;

		Vector4 panelClipRange = m_ItemPanel.baseClipRegion;
		Vector3 panelBoundsSize = NGUIMath.CalculateAbsoluteWidgetBounds(m_ItemPanelObj.transform).size;
	
		// Offsets the item so it sits in the middle of the clip area. For example, item height
		// 100, index 5 and clip height 400 give 500 + (100 - 400) / 2 = 350.
		float itemPosition = itemHeight * itemIndex;
		float centerOffset = (itemHeight - panelClipRange.w) / 2f;
		itemPosition += centerOffset;

		// Keeps the offset between the top of the content and the last position at which the
		// viewport is still filled.
		itemPosition = Mathf.Clamp(itemPosition, 0f, panelBoundsSize.y - panelClipRange.w);

		// 패널 사이즈가 충분히 클 때만 아이템 포지션을 움직인다
		if(panelClipRange.w < m_MaxPanelHeight)
		{
			m_ItemDraggablePanel.MoveRelative(new Vector3(0f, itemPosition, 0f));
		}

		// After focusing, only the territory tab runs ShowEffectItemUI.
		switch(m_TerritoryPopup.ActiveTab)
		{
			case GLEnum.TerritoryListType.TerritoryList:
			{
				ShowEffectItemUI();
				break;
			}
		}
	}

//-----------------------------------------
	void RequestTerritoryList()
	{
		// The flag is set before the reply arrives, so switching tabs again does not send a second
		// request.
		m_TerritoryListLoaded = true;

		// The loading popup is hidden again by either the success callback or the error alert
		// callback.
		GL.Inst.ShowQLoadingPopup();
		
		GL.Inst.HttpNetMgr.TerritoryList(TerritoryListCallBack);
	}
	
	//-----------------------------------------
	void TerritoryListCallBack(CommonCBData cbData)
	{
		// On failure, CheckNTCommonCBData returns false and is given
		// TerritoryListErrorAlertCallBack, which hides the loading popup and closes this popup.
		if(GL.Inst.CheckNTCommonCBData(cbData, TerritoryListErrorAlertCallBack) == false) return;

		GL.Inst.HideLoadingPopup();
		
		// 신전유저이고 자신의 신전이 아닌 경우, 현재 영지로 되돌려 보낸다
		if(m_CurrTerritoryData.IsShrine && m_CurrTerritoryData.UserInfoData.GetUserTerrKLandData(m_CurrTerritoryData.TerritoryID) == null)
		{
			// A null lookup by TerritoryID in the user's own land list marks the shrine as not the
			// user's.
			GL.Inst.RequestSetCurrentTerritory(m_CurrTerritoryData.UserInfoData.PrimaryTerritoryID);
		}
	}
	
	//-----------------------------------------
	void TerritoryListErrorAlertCallBack(bool ok)
	{
		GL.Inst.HideLoadingPopup();
		
		m_TerritoryPopup.ClosePopup();
	}

//-----------------------------------------
	void OnSortBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		List<SelectBoxPopup.CheckBoxItem> items = new List<SelectBoxPopup.CheckBoxItem>();
		SelectBoxPopup.CheckBoxItem itemKingdom = new SelectBoxPopup.CheckBoxItem("Icon_Castle", GLEnum.ButtonStringType.SortKingdomAddr, false);
		SelectBoxPopup.CheckBoxItem itemWorld = new SelectBoxPopup.CheckBoxItem("Icon_AllKingdom", GLEnum.ButtonStringType.SortWorldAddr, false);
		SelectBoxPopup.CheckBoxItem itemName = new SelectBoxPopup.CheckBoxItem("Icon_NameSort", GLEnum.ButtonStringType.SortTerrName, false);
		SelectBoxPopup.CheckBoxItem itemDate = new SelectBoxPopup.CheckBoxItem("Icon_Date", GLEnum.ButtonStringType.SortCreateDate, false);

		// Checks the option that matches the saved Kingdom sort order. CreateDate and None both
		// check the date option, so date is shown as selected when the saved order is None.
		switch((GLEnum.SortOrderKingdom)DM.Inst.ConfigData.GetSortOrder(GLEnum.SortOrderType.Kingdom))
		{
			case GLEnum.SortOrderKingdom.KingdomAddress: itemKingdom.IsCheck = true; break;
			case GLEnum.SortOrderKingdom.WorldAddress: itemWorld.IsCheck = true; break;
			case GLEnum.SortOrderKingdom.TerritoryName: itemName.IsCheck = true; break;
			case GLEnum.SortOrderKingdom.CreateDate: 
			case GLEnum.SortOrderKingdom.None: itemDate.IsCheck = true; break;
		}

		// The order of these adds fixes each option's position in the popup list.
		items.Add(itemKingdom);
		items.Add(itemWorld);
		items.Add(itemName);
		items.Add(itemDate);

		SelectBoxPopup popup = GL.Inst.PopupMgr.ShowPopup<SelectBoxPopup>();
		popup.m_TipString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SortTerritoryListTipMessage);
		popup.m_CheckBoxItemList = items;
		// The popup reports its selection through SelectBoxPopupCallback.
		popup.m_SelectBoxCallback = SelectBoxPopupCallback;
	}

	//-----------------------------------------
	void SelectBoxPopupCallback(List<int> selectList)
	{
		// A null list leaves both the sort order and the list untouched.
		if(selectList == null) return;
		
		if(selectList.Count > 0)
		{
			// Only the first selected entry is saved as the Kingdom sort order.
			DM.Inst.ConfigData.SetSortOrder(GLEnum.SortOrderType.Kingdom, selectList[0]);
		}

		// Rebuilds the list whenever selectList is non-null, including when it is empty.
		ResetTerritoryItemList();
	}
}

/*
 * Runs a popup for sending chosen storage items to one hero: a recycled list of heroes that can
 * receive items, a row of icons for the chosen items, and sort and OK buttons. Start caches child
 * objects, registers button handlers, sizes the layout to the screen width, then fills labels, the
 * selection, its icons and the hero list. m_SelectHiredID holds the chosen hero, or -1 for none;
 * SelectHeroCallBack sets it, and UpdateHeroListUI or UpdateUIData reset it when the hero is gone
 * or lacks room. OnOKButtonClick stages the moves in m_TerritoryData, sends them over HTTP, and
 * the callback closes the popup or shows an alert.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Popup/HeroItemActionPopup/HeroItemActionPopupContentsUI")]
public class HeroItemActionPopupContentsUI : RecyclerView
{
	//--------------------------------------------------------------
	public HashSet<long> m_SelectGaindIDSet;
	public HeroItemActionPopup m_HeroItemActionPopup;
	public UIPanel m_PopupPanel;

	// Territory Data;
	public TerritoryData m_TerritoryData;

	//--------------------------------------------------------------
	private GameObject	m_HeroUIObj;

	private GameObject	m_HeroItemPanelObj;
	private GameObject	m_HeroItemSrcObj;
	private GameObject	m_HeroItemSrcBGSpriteObj;

	private GameObject	m_HeroScrollBarUIObj;

	private GameObject	m_HeroInfoUIObj;
	private GameObject	m_HeroInfoTitleLabelObj;
	private GameObject	m_HeroInfoBGSpriteObj;
	private GameObject	m_HeroInfoSubBGSpriteObj;
	private GameObject	m_HeroInfoMsgLabelObj;
	private GameObject	m_HeroInfoItemPanelObj;
	private GameObject	m_HeroInfoItemSrcObj;
	private GameObject	m_HeroInfoItemSrcProfileObj;

	private GameObject	m_ButtonUIObj;
	private GameObject	m_SortButtonObj;
	private GameObject	m_SortButtonLabelObj;
	private GameObject	m_OKButtonObj;
	private GameObject	m_OKButtonLabelObj;

	private UIPanel						m_HeroItemPanel;
	private BoxCollider					m_HeroItemSrcBGBoxCollider;
	private UILabel						m_HeroInfoTitleLabel;
	private UISprite					m_HeroInfoBGSprite;
	private UISprite					m_HeroInfoSubBGSprite;
	private UILabel						m_HeroInfoMsgLabel;
	private UIPanel						m_HeroInfoItemPanel;
	private UILabel						m_SortButtonLabel;
	private UILabel						m_OKButtonLabel;
	//--------------------------------------------------------------
	private bool m_IsHeroListLoad = false;
	//--------------------------------------------------------------
	private long m_SelectHiredID = -1;
	/// <summary>
	/// Subset of the storage list whose gained IDs are in m_SelectGaindIDSet, kept in storage-list
	/// order.
	/// </summary>
	private List<ITerritoryHeroItemData> m_SelectedStorageItemList;
	//--------------------------------------------------------------
	void Start()
	{
		m_SelectHiredID = -1;
		m_IsHeroListLoad = false;
		m_SelectedStorageItemList = new List<ITerritoryHeroItemData> ();

		FindGameObjects();
		InitScripts();
		DoStretch();

		// 유저 정보 셋팅
		SetUIData();
		// 선택된 선물 리스트 셋팅
		SetSelectItemData ();
		// 선물 리스트 셋팅
		SetSelectedHeroItemList ();

		// 선물 영웅리스트 셋팅
		SetHeroListItem ();
	}

	/// <summary>
	/// If the chosen hero can no longer be found, the selection is dropped and everything is
	/// rebuilt through UpdateUIData; otherwise only the hero list data is refreshed.
	/// </summary>
	public void UpdateHeroListUI()
	{
		// 대상 유닛이 사라 졌다.
		TerritoryHeroData termHeroData = m_TerritoryData.GetHeroData (m_SelectHiredID);
		if (termHeroData == null) {
			m_SelectHiredID = -1;
			UpdateUIData();
		} else {
			// 선물 영웅리스트 셋팅
			SetHeroListItem ();

		}
	}

	/// <summary>
	/// Keeps the chosen hero only if the selected items fit in its free inventory slots, then
	/// rebuilds both the icon row and the hero list from scratch.
	/// </summary>
	public void	UpdateUIData()
	{
		// 인벤 여유 공간 체크
		if (m_SelectHiredID >= 0) {
			TerritoryHeroData termHeroData = m_TerritoryData.GetHeroData (m_SelectHiredID);
			List<TerritoryHeroData.InvenData> invenList = termHeroData.GetInvenItemDataList ();
			TerritoryData.ItemGainedData gainedData = null;
			TerritoryData.ItemGainedData selectedItemGainedData = null;
			int moveInenItemCount = 0;
			// For each selected item whose category is not the default value, every inventory
			// entry with the same ItemID adds one, so one item matching two entries adds two.
			foreach(ITerritoryHeroItemData termItemData in this.SelectedStorageItemList) {
				selectedItemGainedData = m_TerritoryData.GetItemGainedData (termItemData.ItemGainedID);
				if (selectedItemGainedData.HeroItemData.ItemCategory != default(GLEnum.ItemCategory)) {
					
					foreach(TerritoryHeroData.InvenData invenData in invenList) {
						gainedData = m_TerritoryData.GetItemGainedData (invenData.ItemGainedID);
						if (gainedData != null) {
							if (selectedItemGainedData.ItemID == gainedData.ItemID) {
								moveInenItemCount += 1;
							}
						}
					}
				}
			}
			// Slots needed are the selection count minus the matches. Example: 3 selected, 1
			// match, max 10 with 8 used gives 3 - 1 = 2 <= 2 and the hero stays chosen; with no
			// match, 3 > 2 and the selection becomes -1.
			bool isSpace = SelectedStorageItemCount - moveInenItemCount <= (termHeroData.GetMaxInventoryCount () - termHeroData.GetInvenItemDataCount ());
			if (isSpace == false) {
				m_SelectHiredID = -1;
			}
		}

		// ClearListItem resets m_IsHeroListLoad, so the SetHeroListItem below rebuilds the
		// recycler instead of only updating its data.
		ClearListItem();
		ClearSelectedHeroItemList ();
		SetSelectItemData ();
		SetSelectedHeroItemList ();
		SetHeroListItem ();
	}

	public long SelectHiredID
	{
		get { return m_SelectHiredID; }
	}

	public long SelectedStorageItemCount
	{
		get { return m_SelectedStorageItemList.Count; }
	}

	public List<ITerritoryHeroItemData> SelectedStorageItemList
	{
		get { return m_SelectedStorageItemList; }
	}

	/// <summary>
	/// =============================================================
	/// hiredID 변경 선택된 item 확인
	/// =============================================================
	/// </summary>
	/// <param name="hiredID">Hire identifier.</param>
	public	void SelectHeroCallBack(Int64 hiredID)
	{
		m_SelectHiredID = hiredID;
		UpdateHeroListItem ();
	}

	/// <summary>
	/// Every path is fixed relative to the prefab; a missing child makes Find return null and the
	/// .gameObject access throws.
	/// </summary>
	private	void	FindGameObjects()
	{
		m_HeroUIObj				= transform.Find("Anchor_TL/Offset/HeroUI").gameObject;

		m_HeroItemPanelObj 		= m_HeroUIObj.transform.Find ("HeroItemPanel").gameObject;
		m_HeroItemSrcObj		= m_HeroItemPanelObj.transform.Find ("HeroItemUI").gameObject;
		m_HeroItemSrcBGSpriteObj= m_HeroItemSrcObj.transform.Find ("BGSprite").gameObject;

		m_HeroScrollBarUIObj 	= m_HeroUIObj.transform.Find ("ScrollBarUI").gameObject;

		m_HeroInfoUIObj			= m_HeroUIObj.transform.Find ("InfoUI").gameObject;
		m_HeroInfoTitleLabelObj	= m_HeroInfoUIObj.transform.Find ("Title/TitleLabel").gameObject;
		m_HeroInfoBGSpriteObj	= m_HeroInfoUIObj.transform.Find ("BGSprite").gameObject;
		m_HeroInfoSubBGSpriteObj= m_HeroInfoUIObj.transform.Find ("SubBGSprite").gameObject;
		m_HeroInfoMsgLabelObj	= m_HeroInfoUIObj.transform.Find ("MsgLabel").gameObject;
		m_HeroInfoItemPanelObj	= m_HeroInfoUIObj.transform.Find ("ItemPanel").gameObject;
		m_HeroInfoItemSrcObj	= m_HeroInfoItemPanelObj.transform.Find ("HeroItemUI").gameObject;

		m_ButtonUIObj			= m_HeroUIObj.transform.Find ("ButtonUI").gameObject;
		m_SortButtonObj 		= m_ButtonUIObj.transform.Find ("SortButton").gameObject;
		m_SortButtonLabelObj 	= m_SortButtonObj.transform.Find ("LabelOffset/BtnLabel").gameObject;
		m_OKButtonObj 			= m_ButtonUIObj.transform.Find ("OKButton").gameObject;
		m_OKButtonLabelObj 		= m_OKButtonObj.transform.Find ("LabelOffset/BtnLabel").gameObject;

		m_HeroItemPanel 		= m_HeroItemPanelObj.GetComponent<UIPanel> ();
		m_HeroItemSrcBGBoxCollider = m_HeroItemSrcBGSpriteObj.GetComponent<BoxCollider> ();
		m_HeroInfoTitleLabel 	= m_HeroInfoTitleLabelObj.GetComponent<UILabel> ();
		m_HeroInfoMsgLabel 		= m_HeroInfoMsgLabelObj.GetComponent<UILabel> ();
		m_HeroInfoBGSprite		= m_HeroInfoBGSpriteObj.GetComponent<UISprite> ();
		m_HeroInfoSubBGSprite	= m_HeroInfoSubBGSpriteObj.GetComponent<UISprite> ();
		m_HeroInfoItemPanel		= m_HeroInfoItemPanelObj.GetComponent<UIPanel> ();
		m_SortButtonLabel 		= m_SortButtonLabelObj.GetComponent<UILabel> ();
		m_OKButtonLabel 		= m_OKButtonLabelObj.GetComponent<UILabel> ();

		// The hero list draws one step above the popup panel and the selected-item panel two steps
		// above, so the icon row sits on top.
		m_HeroItemPanel.depth = m_PopupPanel.depth + 1;
		m_HeroInfoItemPanel.depth = m_PopupPanel.depth + 2;

		// The two templates stay hidden and only their copies are shown; the message label stays
		// hidden until SetSelectedHeroItemList finds no selection.
		m_HeroItemSrcObj.SetActive(false);
		m_HeroInfoItemSrcObj.SetActive(false);
		m_HeroInfoMsgLabelObj.SetActive(false);
	}

	private	void	InitScripts()
	{
		// The common item UI is added under the template and named "Profile" so each instantiated
		// copy carries a child that SelectHeroItem.FindGameObjects can find by that name.
		GameObject profileObj = GL.Inst.LoadCommonItemUI (m_HeroInfoItemSrcObj);
		profileObj.name = "Profile";

		// 이벤트 등록
		GL.Inst.InstallButtonMsg(m_OKButtonObj, gameObject, "OnOKButtonClick");
		GL.Inst.InstallButtonMsg(m_SortButtonObj, gameObject, "OnSortButtonClick");
	}

	/// <summary>
	/// Widths and positions come from the UI camera's screen width minus fixed margins.
	/// </summary>
	private	void	DoStretch()
	{
		float screenSize = GL.Inst.UICameraScreenSize.x;

		GL.Inst.StretchUIWidget(m_HeroInfoBGSprite, screenSize - 30);
		GL.Inst.StretchUIWidget(m_HeroInfoSubBGSprite, screenSize - 245);
		GL.Inst.StretchUIWidget(m_HeroInfoMsgLabel, screenSize - 265);

		Vector3 buttonPos = m_ButtonUIObj.transform.localPosition;
		buttonPos.x = screenSize - 10;
		m_ButtonUIObj.transform.localPosition = buttonPos;

		Vector3 pos = m_HeroScrollBarUIObj.transform.localPosition;
		pos.x = screenSize - 60;
		m_HeroScrollBarUIObj.transform.localPosition = pos;

		Vector4 regionValue = m_HeroItemPanel.baseClipRegion;
		regionValue.z = screenSize - 90;
		// Centering the clip region at half its width keeps its left edge at the panel origin.
		// Example: width 1280 gives z = 1190 and x = 595.
		regionValue.x = regionValue.z / 2.0f;
		m_HeroItemPanel.baseClipRegion = regionValue;

		regionValue = m_HeroInfoItemPanel.baseClipRegion;
		regionValue.z = screenSize - 250;
		regionValue.x = regionValue.z / 2.0f;
		m_HeroInfoItemPanel.baseClipRegion = regionValue;
	}

	private	void	SetUIData()
	{
		m_SortButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SortHero);
		m_OKButtonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);

		m_HeroInfoTitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SendItemList);
		m_HeroInfoMsgLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemSendNoSelectedItem);
	}

	/// <summary>
	/// The first call builds the recycler from the row template, the clip height as viewport and
	/// the row collider height as row size; later calls only swap in new data.
	/// </summary>
	private	void	SetHeroListItem()
	{
		List<TerritoryHeroData> heroDataList = m_TerritoryData.GetItemReceiveHeroDataList (true);
		if (m_IsHeroListLoad == false) {
			m_IsHeroListLoad = true;
			this.SetRecyclerView<TerritoryHeroData, HeroItemActionItemUI>(
				m_HeroItemPanelObj,
				m_HeroItemSrcObj,
				m_HeroItemPanel.baseClipRegion.w,
				m_HeroItemSrcBGBoxCollider.size.y,
				heroDataList);
		} else {
			this.UpdateRecyclerView<TerritoryHeroData, HeroItemActionItemUI>(heroDataList, false);
		}
	}

	/// <summary>
	/// Only rows currently created by the recycler are refreshed, then the labels are reset.
	/// </summary>
	private	void	UpdateHeroListItem()
	{
		foreach (HeroItemActionItemUI itemUI in ViewItemUIDataList) {
			itemUI.UpdateItemUI ();
		}
		SetUIData ();
	}

	/// <summary>
	/// Called by the recycler to bind a row: the row gets the list width, this component and its
	/// hero.
	/// </summary>
	protected override void SetViewUIData<T, U> (U itemUIObj, T itemDataObj)
	{
		HeroItemActionItemUI itemUI = (itemUIObj as HeroItemActionItemUI);
		TerritoryHeroData heroData = (itemDataObj as TerritoryHeroData);
		itemUI.m_StretchXWidth = m_HeroItemPanel.baseClipRegion.z;
		itemUI.m_HeroItemContentsUI = this;
		itemUI.m_HeroUnitData = heroData;
	}

	/// <summary>
	/// No empty-list message is shown for this list.
	/// </summary>
	protected override void ShowEmptyMessageUI (bool isEmpty)
	{

	}

	/// <summary>
	/// Attached to each copy of the selected-item template to show the item in its "Profile" child.
	/// </summary>
	private class SelectHeroItem : MonoBehaviour {
		public ITerritoryHeroItemData m_TerritoryHeroItemData;
		public HeroItemData m_HeroItemData;
		private GameObject m_ProfileObj;
		private PopupCommonItemProfileUI profileUI;
		/// <summary>
		/// The copy comes from an inactive template, so Awake waits until SetSelectHeroItemList
		/// activates it, by which time both data fields are assigned.
		/// </summary>
		void	Awake ()
		{
			FindGameObjects ();
			InitScripts ();
		}

		void	FindGameObjects ()
		{
			m_ProfileObj = transform.Find ("Profile").gameObject;
		}

		/// <summary>
		/// Profile is deactivated before AddComponent so the profile UI's Awake is deferred until
		/// its data fields are set, then reactivated to start it.
		/// </summary>
		void	InitScripts ()
		{
			m_ProfileObj.SetActive (false);
			profileUI = m_ProfileObj.AddComponent<PopupCommonItemProfileUI>();
			profileUI.m_TerritoryHeroItemData = m_TerritoryHeroItemData;
			profileUI.m_HeroItemData = m_HeroItemData;
			m_ProfileObj.SetActive (true);
		}
	}

	/// <summary>
	/// Gained IDs in the set that are no longer in storage are dropped here without notice.
	/// </summary>
	private void	SetSelectItemData ()
	{
		List<ITerritoryHeroItemData> termHeroItemDataList = m_TerritoryData.GetTerritoryStorageItemDataList (null);
		m_SelectedStorageItemList.Clear ();
		foreach (ITerritoryHeroItemData unitData in termHeroItemDataList) {
			if (m_SelectGaindIDSet.Contains (unitData.ItemGainedID) == true) {
				m_SelectedStorageItemList.Add (unitData);
			}
		}
	}

	/// <summary>
	/// Destroys the hero rows and marks the list unloaded so the next SetHeroListItem performs a
	/// full SetRecyclerView.
	/// </summary>
	private void	ClearListItem()
	{
		GL.Inst.DestroyChildren(m_HeroItemPanelObj.transform);

		m_IsHeroListLoad = false;
	}

	private void	SetSelectedHeroItemList ()
	{
		GameObject copyObj = null;
		SelectHeroItem selectedHeroItemUI = null;
		ITerritoryHeroItemData termHeroItemData = null;
		Vector3 selectItemPos = Vector3.zero;
		int selectItemCount = 0;
		// Icons are laid out 70 units apart from the template position; for example the third item
		// (i = 2) sits at template x + 140.
		for (int i = 0, iMax = m_SelectedStorageItemList.Count; i < iMax; i++) {
			termHeroItemData = m_SelectedStorageItemList [i];

			copyObj = GameObject.Instantiate (m_HeroInfoItemSrcObj) as GameObject;
			copyObj.transform.parent = m_HeroInfoItemPanelObj.transform;
			selectItemPos = m_HeroInfoItemSrcObj.transform.localPosition;
			selectItemPos.x += 70 * i;
			copyObj.transform.localPosition = selectItemPos;

			// 선택된 장비 정보 체크
			selectedHeroItemUI = copyObj.AddComponent<SelectHeroItem> ();
			selectedHeroItemUI.m_TerritoryHeroItemData = termHeroItemData;
			selectedHeroItemUI.m_HeroItemData = termHeroItemData.ItemGainedData.HeroItemData;

			// Activation here triggers SelectHeroItem.Awake after its fields were assigned above.
			copyObj.SetActive (true);
			selectItemCount++;
		}

		// The no-selection message is shown only when no icon was created.
		m_HeroInfoMsgLabelObj.SetActive (selectItemCount == 0);
	}

	private void	ClearSelectedHeroItemList ()
	{
		GL.Inst.DestroyChildren(m_HeroInfoItemPanelObj.transform);
	}

	/// <summary>
	/// Does nothing without a valid hero. Otherwise clears staged transfers, stages each selected
	/// item's full count into a free inventory slot, and sends the resulting storage, equip and
	/// inventory lists in one request.
	/// </summary>
	private void	OnOKButtonClick()
	{
		TerritoryHeroData termHeroData = m_TerritoryData.GetHeroData (m_SelectHiredID);
		if (termHeroData == null) {
			return;
		}
		m_TerritoryData.ClearHeroTransItemDataList();
		foreach (ITerritoryHeroItemData termItemData in m_SelectedStorageItemList) {
			int moveSlotID = m_TerritoryData.FindMoveSlotID (termHeroData, termItemData, GLEnum.ItemStoreType.Inventory);	
			m_TerritoryData.TransItemPosition(termItemData, GLEnum.ItemStoreType.Inventory, termItemData.ItemCount, moveSlotID);
		}

		GL.Inst.ShowLoadingPopup();
		List<HeroTransItemInfoData> storageItemInfoList = m_TerritoryData.GetStorageItemInfoList (termHeroData);
		List<HeroTransItemInfoData> equipItemInfoList = m_TerritoryData.GetEquipItemInfoList (termHeroData);
		List<HeroTransItemInfoData> invenItemInfoList = m_TerritoryData.GetInvenItemInfoList (termHeroData);
		GL.Inst.HttpNetMgr.HeroItemTransfer (
			termHeroData.HiredID, 
			storageItemInfoList,
			equipItemInfoList,
			invenItemInfoList, 
			HeroItemTransferCallBack);
	}

	/// <summary>
	/// Offers four sort choices and pre-checks the saved order; a saved order of None is shown as
	/// rank.
	/// </summary>
	private void	OnSortButtonClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// 팝업 리스트 생성
		List<SelectBoxPopup.CheckBoxItem> checkBoxItemList = new List<SelectBoxPopup.CheckBoxItem>();
		SelectBoxPopup.CheckBoxItem heroRankItem = new SelectBoxPopup.CheckBoxItem("Icon_HeroRank", GLEnum.ButtonStringType.SortHeroRank, false);
		SelectBoxPopup.CheckBoxItem heroLevelItem = new SelectBoxPopup.CheckBoxItem("Icon_HeroLv", GLEnum.ButtonStringType.SortHeroLevel, false);
		SelectBoxPopup.CheckBoxItem heroTypeItem = new SelectBoxPopup.CheckBoxItem("Icon_UnitType", GLEnum.ButtonStringType.SortHeroType, false);
		SelectBoxPopup.CheckBoxItem heroActionItem = new SelectBoxPopup.CheckBoxItem("Icon_HeroAction", GLEnum.ButtonStringType.SortHeroAction, false);

		GLEnum.SortOrderTerritoryHero enumSortOrder = (GLEnum.SortOrderTerritoryHero)DM.Inst.ConfigData.GetSortOrder(GLEnum.SortOrderType.TerritoryHero);
		switch (enumSortOrder) {
		case GLEnum.SortOrderTerritoryHero.None:
		case GLEnum.SortOrderTerritoryHero.HeroRank:
			heroRankItem.IsCheck = true;
			break;
		case GLEnum.SortOrderTerritoryHero.HeroLevel:
			heroLevelItem.IsCheck = true;
			break;
		case GLEnum.SortOrderTerritoryHero.HeroType:
			heroTypeItem.IsCheck = true;
			break;
		case GLEnum.SortOrderTerritoryHero.HeroActionSeq:
			heroActionItem.IsCheck = true;
			break;
		}

		checkBoxItemList.Add(heroRankItem);
		checkBoxItemList.Add(heroLevelItem);
		checkBoxItemList.Add(heroTypeItem);
		checkBoxItemList.Add(heroActionItem);

		SelectBoxPopup popup = GL.Inst.PopupMgr.ShowPopup<SelectBoxPopup>();
		popup.m_TipString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.SortHeroActionTipMessage);
		popup.m_CheckBoxItemList = checkBoxItemList;
		popup.m_SelectBoxCallback = SelectBoxPopupCallback;
		return;
	}

	/// <summary>
	/// The loading popup is hidden only when the common check passes. Success closes this popup and
	/// its parent; each listed failure shows an alert whose close also closes it. Other codes cause
	/// no further action.
	/// </summary>
	private	void	HeroItemTransferCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData) == true) {
			GL.Inst.HideLoadingPopup ();
			HeroItemTransferCBData transferCBData = cbData as HeroItemTransferCBData;
			switch (transferCBData.TransResCode) {
			case (int)GLEnum.MoveItemError.None:
				GL.Inst.ShowInstantMessage (GLEnum.MessageStringType.ItemTransSuccess);
				ClosePopup (true);
				break;
			case (int)GLEnum.MoveItemError.NotFoundUnit:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLord, ClosePopup);
				break;
			case (int)GLEnum.MoveItemError.NotFoundHero:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvalidHero, ClosePopup);
				break;
			case (int)GLEnum.MoveItemError.NotFoundItem:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvalidSlot, ClosePopup);
				break;
			case (int)GLEnum.MoveItemError.NotFoundSlot:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLackSpace, ClosePopup);
				break;
			case (int)GLEnum.MoveItemError.NotMatchItemCount:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvaidCount, ClosePopup);
				break;
			case (int) GLEnum.MoveItemError.SamePosition:
				GL.Inst.ShowAlertPopup (GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailSamePosition, ClosePopup);
				break;
			}
		}
	}
	/// <summary>
	/// Setting m_CloseParent before closing makes the parent popup close as well.
	/// </summary>
	private	void	ClosePopup(bool isOK)
	{
		m_HeroItemActionPopup.m_CloseParent = true;
		m_HeroItemActionPopup.ClosePopup ();
	}

	/// <summary>
	/// A null list leaves the order and the list unchanged; otherwise the first selected index is
	/// saved as the sort order and the hero list is rebuilt from scratch so the new order applies.
	/// </summary>
	private	void	SelectBoxPopupCallback(List<int> selectList)
	{
		if (selectList == null) {
			return;
		}

		if (selectList.Count > 0) {
			DM.Inst.ConfigData.SetSortOrder(GLEnum.SortOrderType.TerritoryHero, selectList[0]);
		}

		ClearListItem ();
		SetHeroListItem ();
	}
}

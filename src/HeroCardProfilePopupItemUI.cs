/*
 * Builds and refreshes the item section of a hero profile popup: a grid of inventory slots, ten
 * equipment slots at fixed positions, and a summary list of equipped items. Start finds child
 * objects by path and creates the slot objects once. It then fills the slots with item widgets
 * cloned from a hidden template. UpdateHeroData followed by UpdateUIData destroys those widgets
 * and refills them for the current hero, but does not rebuild the slots. Items are only shown when
 * the unit is a TerritoryHeroData; when an equipment slot reports a change, the summary is rebuilt
 * and the parent popup refreshes its contents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/HeroCardProfilePopup/HeroCardProfilePopupItemUI")]
public class HeroCardProfilePopupItemUI : MonoBehaviour {

	private const float NAME_LABEL_POSX		= 182f;
	private const float MOD_LABEL_WIDTH		= 270f;
	private const float MOD_NAME_GAP		= 2f;


	private const int EQUIP_SLOT_COUNT	= 10;

	/// <summary>
	/// Asked to redraw its contents whenever the equipment in a slot changes, so stats shown
	/// elsewhere follow the equipped items.
	/// </summary>
	public HeroCardProfilePopup	m_HeroCardProfilePopup;
	/// <summary>
	/// Its depth is the base for this component's panels: the item panel sits 2 above it and the
	/// drag root 20 above it.
	/// </summary>
	public UIPanel				m_HeroCardProfilePopupPanel;

	/// <summary>
	/// Queried for the hero's inventory, equipment and storage capacity. It must be set before
	/// Start whenever the unit is a TerritoryHeroData.
	/// </summary>
	public TerritoryData		m_TerritoryData			= null;
	public HeroUnitData			m_UnitData				= null;
	
	
	public	bool		m_IgnoreTimeScale = false;

	private GameObject			m_ItemDragRootObj		= null;
	private GameObject			m_ItemUIPanelObj		= null;

	private GameObject			m_EquipUIObj			= null;
	private GameObject			m_EquipUIBGSpriteObj	= null;

	private GameObject 			m_InventoryUIObj		= null;
	private GameObject			m_InvenBGSpriteObj		= null;
	private GameObject 			m_InvenTitleLabelObj	= null;

	private GameObject 			m_StorageBtnObj			= null;
	private GameObject 			m_StorageBtnLabelObj	= null;

	private GameObject			m_InfoUIObj				= null;
	private GameObject 			m_InfoUITitleLabelObj	= null;
	private GameObject 			m_InfoUIItemSrcObj		= null;
	private GameObject 			m_InfoUIInfoLabelObj	= null;

	private UIPanel				m_ItemUIPanel			= null;
	private UIPanel				m_ItemDragRootPanel		= null;

	/// <summary>
	/// Indexed by equipment slot id 0..9, and filled in SetHeroEquipSlotUIData. Entries stay null
	/// until then, which is why the clear and callback loops check for null.
	/// </summary>
	private PopupCommonItemSlotUI[]	m_EquipSlot				= null;

	private UILabel				m_InvenTitleLabel		= null;
	private UILabel 			m_StorageBtnLabel		= null;
	private UILabel 			m_InfoUITitleLabel		= null;
	private UILabel 			m_InfoUIInfoLabel		= null;
	private UISprite			m_InvenBGSprite			= null;

	private TerritoryHeroData				m_TerritoryHeroData		= null;
	private MiniItemStoragePopup			m_MiniItemStoragePopup	= null;

	private UIHeroItemContainer				m_InventoryContainer	= null;
	
	/// <summary>
	/// Hidden template cloned for every item widget, in both the inventory and the equipment slots.
	/// </summary>
	private GameObject						m_ItemSrcObj			= null;
	
	/// <summary>
	/// One row of local x,y per equipment slot id, read in SetHeroEquipSlotUIData; it holds exactly
	/// EQUIP_SLOT_COUNT rows.
	/// </summary>
	private int[,]							m_SlotPos				= null;
	
	/// <summary>
	/// Maps inventory slot id to slot UI, so items can be placed by their CurSlotID; ids without a
	/// key are skipped.
	/// </summary>
	private Dictionary<int, PopupCommonItemSlotUI>		m_InvenItemSlotDict			= null;
	private List<UIHeroItemContainer>					m_InvenSlotContainerList	= null;
	
	private List<UIHeroItemContainer>					m_EquipSlotContainerList	= null;
	private UIHeroItemContainer							m_EquipBGConatiner			= null;
	/// <summary>
	/// Gained data of the currently equipped items, in slot order; it is the only source for the
	/// summary rows.
	/// </summary>
	private List<TerritoryData.ItemGainedData>			m_EquipedItemDataList		= null;

	/// <summary>
	/// Set at the end of Start; until then the slots and lists do not exist, so UpdateUIData does
	/// nothing.
	/// </summary>
	private bool						m_InitComplete			= false;
	
	public HeroCardProfilePopupItemUI()
	{
		m_InitComplete = false;
	}

	/// <summary>
	/// Only swaps the data; the caller must then call UpdateUIData to redraw. The slot count and
	/// the per-slot item types are not rebuilt, since they were fixed in Start.
	/// </summary>
	public void UpdateHeroData(HeroUnitData heroData)
	{
		m_UnitData = heroData;
		// Null for units that are not territory heroes, which hides the storage button and info UI
		// and skips all item filling.
		m_TerritoryHeroData	= (m_UnitData is TerritoryHeroData) ? (m_UnitData as TerritoryHeroData) : null;
	}

	public void UpdateUIData()
	{
		if (m_InitComplete == false) return;

		// The button shows only for a territory hero that is present in the territory and only
		// when storage capacity is above zero.
		m_StorageBtnObj.SetActive((m_TerritoryHeroData != null) && m_TerritoryHeroData.IsExistInTerritory() && (m_TerritoryData.GetMaxStoageCount(false) > 0));
		m_InfoUIObj.SetActive(m_TerritoryHeroData != null);

		// Existing widgets are destroyed before new ones are added, so no slot holds a stale item
		// after a hero switch.
		ClearHeroEquipItemUI();
		ClearHeroInvenItemUI();
		
		SetEquipedItemUIData();
		SetHeroInvenItemUIData();
	}

	public void CloseParentPopup()
	{
		if (m_MiniItemStoragePopup != null) 
		{
			// Lets the storage popup close along with this one, if it is open.
			m_MiniItemStoragePopup.ParentPopupClose();
		}
	}

	// Use this for initialization
	void Start()
	{
		// Recomputed here because m_UnitData may have been assigned directly instead of through
		// UpdateHeroData.
		m_TerritoryHeroData	= (m_UnitData is TerritoryHeroData) ? (m_UnitData as TerritoryHeroData) : null;
		
		m_EquipedItemDataList		= new List<TerritoryData.ItemGainedData>();
		
		m_InvenItemSlotDict			= new Dictionary<int, PopupCommonItemSlotUI>();
		m_InvenSlotContainerList	= new List<UIHeroItemContainer>();
		
		m_EquipSlot					= new PopupCommonItemSlotUI[EQUIP_SLOT_COUNT];
		m_EquipSlotContainerList	= new List<UIHeroItemContainer>();


		
		m_SlotPos = new int[,]
			{
				{	-71,	155 },
				{	-138,	122	},
				{	-71,	88	},
				{	-4,		122	},
				{	-138,	56	},
				{	-71,	21	},
				{	-4,		55	},
				{	-138,	-11	},
				{	-71,	-46	},
				{	-4,		-11	}
			};

		// Order matters: objects must be found before scripts install events on them, and slots
		// must exist before SetUIData fills them.
		FindGameObjects();
		InitScripts();

		SetUIData();

		m_InitComplete = true;
	}

	private void FindGameObjects()
	{
		m_ItemDragRootObj			= base.transform.Find("DragUIRoot").gameObject;
		m_ItemUIPanelObj			= base.transform.Find("ItemPanel").gameObject;

		m_InvenTitleLabelObj		= m_ItemUIPanelObj.transform.Find("LabelOffset/InvenTitleLabel").gameObject;

		m_EquipUIObj				= m_ItemUIPanelObj.transform.Find("EquipUI").gameObject;

		m_EquipUIBGSpriteObj		= m_EquipUIObj.transform.Find("BGSprite").gameObject;

		m_InventoryUIObj			= m_ItemUIPanelObj.transform.Find("InventoryUI").gameObject;
		m_InvenBGSpriteObj			= m_ItemUIPanelObj.transform.Find("InvenBGSprite").gameObject;

		m_StorageBtnObj				= m_ItemUIPanelObj.transform.Find("StorageBtn").gameObject;
		m_StorageBtnLabelObj		= m_StorageBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

		m_InfoUIObj					= m_ItemUIPanelObj.transform.Find("InfoUI").gameObject;
		m_InfoUITitleLabelObj		= m_InfoUIObj.transform.Find("Title/TitleLabel").gameObject;
		m_InfoUIItemSrcObj			= m_InfoUIObj.transform.Find("InfoTable/Item").gameObject;
		m_InfoUIInfoLabelObj		= m_InfoUIObj.transform.Find("InfoLabel").gameObject;

		m_ItemUIPanel				= m_ItemUIPanelObj.GetComponent<UIPanel>();
		// Raises the item panel above the popup's panel so it draws on top; the drag root at +20
		// keeps dragged items above both.
		m_ItemUIPanel.depth			= m_HeroCardProfilePopupPanel.depth + 2;
		m_ItemUIPanel.alpha			= 1.0f;

		m_ItemDragRootPanel			= m_ItemDragRootObj.GetComponent<UIPanel>();
		m_ItemDragRootPanel.depth	= m_HeroCardProfilePopupPanel.depth + 20;
		m_ItemDragRootPanel.alpha	= 1.0f;

		m_InvenTitleLabel			= m_InvenTitleLabelObj.GetComponent<UILabel>();

		m_StorageBtnLabel			= m_StorageBtnLabelObj.GetComponent<UILabel> ();
		m_InfoUITitleLabel			= m_InfoUITitleLabelObj.GetComponent<UILabel> ();
		m_InfoUIInfoLabel			= m_InfoUIInfoLabelObj.GetComponent<UILabel> ();

		m_InvenBGSprite				= m_InvenBGSpriteObj.GetComponent<UISprite>();

		// The info row template stays inactive so it serves only as a clone source and survives
		// the child cleanup in SetEquipedItemSummaryUIData.
		m_InfoUIItemSrcObj.SetActive(false);
		m_InfoUIInfoLabelObj.SetActive(false);
	}

	private void InitScripts()
	{
		// Clicks on the storage button are routed by method name to OnStorageBtnClick on this
		// object.
		GL.Inst.InstallButtonEvent(m_StorageBtnObj, base.gameObject, "OnStorageBtnClick");

		m_ItemSrcObj			= GL.Inst.LoadCommonItemUI(m_InventoryUIObj);
		// Deactivated so that clones made from it start inactive and get their data before they
		// are shown.
		m_ItemSrcObj.SetActive(false);
		
		m_ItemSrcObj.transform.localPosition	= Vector3.zero;
		m_ItemSrcObj.transform.localRotation	= new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
	}

	private void SetUIData()
	{
		m_InvenTitleLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ItemInventroy);
		m_StorageBtnLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ViewItemStorage);
		m_InfoUITitleLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.EquipState);
		m_InfoUIInfoLabel.text		= GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.NoEquipedItem);

		m_StorageBtnObj.SetActive((m_TerritoryHeroData != null) && m_TerritoryHeroData.IsExistInTerritory() && (m_TerritoryData.GetMaxStoageCount(false) > 0));
		m_InfoUIObj.SetActive(m_TerritoryHeroData != null);

		// Slots are created before the items, because items are attached to slots looked up by id.
		SetHeroInvenUIData();
		SetHeroEquipSlotUIData();
		
		SetHeroInvenItemUIData();
		SetEquipedItemUIData();
	}

	private void SetHeroEquipSlotUIData()
	{
		List<GLEnum.ItemType>			equipItemTypeList		= null;
		
		m_EquipSlotContainerList.Clear();
		
		GameObject					itemSlotObj	= null;
		PopupCommonItemSlotUI		slotUI		= null;

		// Slot i is placed at m_SlotPos row i and accepts only the item types the unit returns for
		// that index.
		for (int i = 0; i < EQUIP_SLOT_COUNT; ++i) 
		{
			equipItemTypeList	= m_UnitData.GetEquipItemTypeList(i);
			itemSlotObj			= GL.Inst.LoadCommonItemSlotUI(m_EquipUIObj);
			itemSlotObj.name	= string.Format("Slot{0}", i.ToString());
			
			itemSlotObj.transform.localPosition = new Vector2(m_SlotPos[i,0], m_SlotPos[i,1]);
			itemSlotObj.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
			
			itemSlotObj.SetActive(false);

			slotUI						= itemSlotObj.AddComponent<PopupCommonItemSlotUI>();
			// Drag and drop changes in any equipment slot lead back to
			// ChangedEquipedItemDataCallBack.
			slotUI.ItemSlotDataChangeCallBack	= ChangedEquipedItemDataCallBack;
			
			slotUI.SlotID				= i;
			slotUI.ItemStoreType		= GLEnum.ItemStoreType.Equiped;
			
			if (equipItemTypeList == null)
			{
				// A slot without a type list is disabled, so it accepts no item.
				slotUI.SetEnable(false);
			}
			else 
			{
				foreach (GLEnum.ItemType itemType in equipItemTypeList)
				{
					slotUI.AddItemType(itemType);
				}
			}



			m_EquipSlot[i]				= slotUI;
			
			itemSlotObj.SetActive(true);

			m_EquipSlotContainerList.Add(slotUI.DragDropContainer);
			// Every slot gets the same list object, so after the loop each of them sees all ten
			// equipment containers as neighbours.
			slotUI.NeighborContainerList = m_EquipSlotContainerList;
		}


		/* 드래그 가능 영역 설정 슬롯 배경 */
		m_EquipBGConatiner						= m_EquipUIBGSpriteObj.AddComponent<UIHeroItemContainer>();		
		m_EquipBGConatiner.IsEquipSlot			= true;
		// The background sprite becomes a dummy equipment container that shares the slots'
		// neighbour list.
		m_EquipBGConatiner.IsDummy				= true;
		
		m_EquipBGConatiner.ItemStoreType		= GLEnum.ItemStoreType.Equiped;
		
		m_EquipBGConatiner.NeighborContainerList = m_EquipSlotContainerList;
	}


	private void SetHeroInvenUIData()
	{
		PopupCommonItemSlotUI		invenSlot	= null;
		GameObject					slotObj		= null;
		
		m_InvenSlotContainerList.Clear();
		
		float slot_x_spacing		= 69f;
		float slot_y_spacing		= 67f;

		// Slots are laid out row-major, five per row. For example, i = 7 gives column 2 and row 1,
		// which is local position (138, -67).
		int		columnMax		= 5;

		
		Vector3 slotOffsetPos		= Vector3.zero;

		// The slot count comes from the unit when this runs. Slots are created only once, in
		// Start.
		for (int i = 0; i < m_UnitData.GetMaxInventoryCount(); ++i)
		{
			slotObj 			= GL.Inst.LoadCommonItemSlotUI(m_InventoryUIObj);
			slotObj.name		= string.Format("Slot{0}", i.ToString());
			
			int column			= i % columnMax;
			int row				= i / columnMax;
			
			slotOffsetPos		= Vector3.zero;
			slotOffsetPos.x		= slot_x_spacing * column;
			slotOffsetPos.y		= -slot_y_spacing * row;

			slotObj.transform.localPosition		= slotOffsetPos;
			slotObj.transform.localRotation		= new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
			
			slotObj.SetActive(false);
			
			invenSlot							= slotObj.AddComponent<PopupCommonItemSlotUI>();
			invenSlot.ItemStoreType				= GLEnum.ItemStoreType.Inventory;
			
			invenSlot.SlotID					= i;
			invenSlot.IsEquipSlot				= false;
			
			// Dictionary.Add throws on a duplicate key, so this relies on the dictionary starting
			// empty.
			m_InvenItemSlotDict.Add(i, invenSlot);


			slotObj.SetActive(true);

			m_InvenSlotContainerList.Add(invenSlot.DragDropContainer);
			invenSlot.NeighborContainerList = m_InvenSlotContainerList;
		}


		UIHeroItemContainer	InvenBGContainer				= m_InvenBGSpriteObj.AddComponent<UIHeroItemContainer>();
		
		InvenBGContainer.IsEquipSlot						= false;
		// A dummy inventory container on the background, linked to the inventory slots through the
		// same shared neighbour list.
		InvenBGContainer.IsDummy							= true;
		
		InvenBGContainer.ItemStoreType						= GLEnum.ItemStoreType.Inventory;
		
		InvenBGContainer.NeighborContainerList 				= m_InvenSlotContainerList;
	}


	private void ClearHeroInvenItemUI()
	{
		PopupCommonItemSlotUI		slotUI		= null;
		
		List<PopupCommonItemUI>		popupItemUIList		= null;
		
		for (int i = 0; i < m_UnitData.GetMaxInventoryCount(); i++)
		{
			// A slot index with no entry in the dictionary (the inventory size grew since
			// SetHeroInvenUIData filled it) is skipped.
			m_InvenItemSlotDict.TryGetValue(i, out slotUI);
			if (slotUI == null) continue;
			
			popupItemUIList = slotUI.GetItemList();
			if (popupItemUIList != null)
			{			
				foreach (PopupCommonItemUI popupItemUI in slotUI.GetItemList())
				{
					// NGUITools.Destroy removes each item widget that is attached to the slot.
					NGUITools.Destroy(popupItemUI.gameObject);
				}
			}
		}
		
		foreach (PopupCommonItemSlotUI itemSlotUI in m_InvenItemSlotDict.Values)
		{
			// The second pass refreshes every slot in the dictionary, including slot ids beyond
			// the current inventory count.
			itemSlotUI.UpdateUI(true);
		}
	}

	private void SetHeroInvenItemUIData()
	{		
		if (m_TerritoryHeroData == null) return;
		
		PopupCommonItemSlotUI		slotUI	= null;
		
		GameObject					popupItemObj	= null;
		PopupCommonItemUI			popupItem		= null;

		// Each entry carries its own slot id, so the list order does not decide placement.
		List<ITerritoryHeroItemData>	itemDataDict = m_TerritoryData.GetHeroInventoryItemDataList(m_TerritoryHeroData);


		foreach (ITerritoryHeroItemData invenData in itemDataDict)
		{
			if (invenData == null)
			{
				GL.Inst.DebugLogWarning("HeroCardProfilePopupItemUI::SetHeroInvenItemDataUI InvenData null");
				continue;
			}
			
			int slotID = invenData.CurSlotID;

			m_InvenItemSlotDict.TryGetValue(slotID, out slotUI);
			
			if (slotUI == null) {
				continue;
			}
			
			// NGUITools.AddChild instantiates the inactive template under the slot; it stays
			// hidden until its data fields are set.
			popupItemObj		= NGUITools.AddChild(slotUI.gameObject, m_ItemSrcObj);
			popupItem			= popupItemObj.AddComponent<PopupCommonItemUI>();
			
			popupItem.m_TerritoryHeroData 			= m_TerritoryHeroData;
			popupItem.m_TerritoryHeroItemData		= invenData;
			popupItem.m_HeroItemData			= invenData.ItemGainedData.HeroItemData;
			
			popupItem.m_ItemClickCallBack			= popupItem.OnItemProfileClick;
			
			popupItemObj.SetActive(true);
			
			// Refreshes the slot after the item is added so it shows the new child.
			slotUI.UpdateUI(false);
		}
	}


	private void ClearHeroEquipItemUI()
	{
		PopupCommonItemSlotUI		slotUI		= null;
		
		List<PopupCommonItemUI>		popupItemUIList		= null;

		for (int i = 0; i < EQUIP_SLOT_COUNT; i++)
		{
			slotUI = m_EquipSlot[i];
			if (slotUI == null) continue;
			
			popupItemUIList = slotUI.GetItemList();
			if (popupItemUIList != null)
			{			
				foreach (PopupCommonItemUI popupItemUI in slotUI.GetItemList())
				{
					NGUITools.Destroy(popupItemUI.gameObject);
				}
			}
			
			slotUI.UpdateUI(true);
		}
	}


	private void SetEquipedItemUIData()
	{
		if (m_TerritoryHeroData == null) return;
		
		// Cleared first so the summary lists only what this pass finds.
		m_EquipedItemDataList.Clear();


		Dictionary<int, ITerritoryHeroItemData> equipedDataDict = m_TerritoryData.GetHeroEquipItemDataDict(m_TerritoryHeroData);


		ITerritoryHeroItemData			equipedData		= null;
		PopupCommonItemSlotUI		slotUI			= null;
		GameObject					popupItemObj	= null;
		PopupCommonItemUI			popupItem		= null;
		
		for (int i = 0; i < EQUIP_SLOT_COUNT; i++) 
		{
			// Slot ids missing from the dictionary are empty and are skipped. Keys outside 0..9
			// are never read.
			if (!equipedDataDict.TryGetValue(i, out equipedData)) {
				continue;
			}
			
			slotUI			= m_EquipSlot[i];
			popupItemObj	= NGUITools.AddChild(slotUI.gameObject, m_ItemSrcObj);
			popupItem		= popupItemObj.AddComponent<PopupCommonItemUI>();
			
			popupItem.m_TerritoryHeroData			= m_TerritoryHeroData;
			popupItem.m_TerritoryHeroItemData		= equipedDataDict[i];
			popupItem.m_HeroItemData	= equipedData.ItemGainedData.HeroItemData;
			
			popupItem.m_ItemClickCallBack	= popupItem.OnItemProfileClick;
			
			// Filled in slot order, so summary rows appear in slot order.
			m_EquipedItemDataList.Add(equipedData.ItemGainedData);
			
			popupItemObj.SetActive(true);
			
			slotUI.UpdateUI(false);
		}

		/* 장착정보 갱신 */
		SetEquipedItemSummaryUIData();
	}

	/// <summary>
	/// Waits 0.1 seconds of scaled time before rebuilding the summary.
	/// </summary>
	private IEnumerator DelayShowEquipSummary()
	{
		yield return new WaitForSeconds(0.1f);
		
		SetEquipedItemSummaryUIData();
	}

	private void SetEquipedItemSummaryUIData()
	{
		// Clears the earlier rows; the row template is inactive, so GL.DestroyChildren keeps it.
		GL.Inst.DestroyChildren(m_InfoUIItemSrcObj.transform.parent);
		
		HeroItemData		itemData		= null;
		TerritoryData.ItemGainedData		gainedData		= null;
		GameObject			itemInfoObj		= null;
		Vector3				infoPos			= Vector3.zero;

		// Counts the rows placed so far; it sets each row's offset and decides whether the
		// empty-state label shows.
		int 				yOffsetCount	= 0;
		float				infoSpacing		= 16f;

		for (int i = 0; i < m_EquipedItemDataList.Count; i++)
		{
			gainedData = m_EquipedItemDataList[i];
			itemData = gainedData.HeroItemData;

			itemInfoObj							= Instantiate(m_InfoUIItemSrcObj) as GameObject;
			itemInfoObj.transform.parent		= m_InfoUIItemSrcObj.transform.parent;
			
			infoPos								= m_InfoUIItemSrcObj.transform.localPosition;
			// Each row sits 16 units below the previous one. For example, the third row (count 2)
			// is at the template's y minus 32.
			infoPos.y							-= infoSpacing * yOffsetCount;
			
			itemInfoObj.transform.localPosition	= infoPos;
			itemInfoObj.transform.localRotation	= new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
			
			UISprite				iconSprite	= itemInfoObj.transform.Find("IconSprite").GetComponent<UISprite>();
			UILabel					nameLabel	= itemInfoObj.transform.Find("NameLabel").GetComponent<UILabel>();

			iconSprite.spriteName	= SNConst.GetItemSpriteName(itemData.ItemType);
			
			// An enchant value above zero uses the localized summary format with the name and the
			// value; otherwise the plain name is shown.
			if (gainedData.EnchantValue > 0)
			{
				nameLabel.text	= GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ItemSummaryFormat, itemData.Name, gainedData.EnchantValue.ToString());
			}
			else
			{
				nameLabel.text	= itemData.Name;
			}

			itemInfoObj.SetActive(true);

			yOffsetCount++;
		}

		// The "no equipped item" label shows only when no rows were created.
		m_InfoUIInfoLabelObj.SetActive(yOffsetCount == 0);
	}
	
	private void ChangedEquipedItemDataCallBack()
	{
		// Rebuilt from the slots' current contents instead of the territory data, so it reflects a
		// drop before anything is saved.
		m_EquipedItemDataList.Clear();
		
		PopupCommonItemSlotUI		slotUI		= null;
		TerritoryData.ItemGainedData			gainedData	= null;
		
		
		for (int i = 0; i < EQUIP_SLOT_COUNT; i++) 
		{
			slotUI = m_EquipSlot[i];
			if (slotUI == null) continue;
			
			gainedData = slotUI.GetHeroItemGainedData();
			if (gainedData == null) continue;
			
			m_EquipedItemDataList.Add(gainedData);
		}
		
		SetEquipedItemSummaryUIData();

		// Runs after the summary so the parent popup redraws with the new equipment.
		m_HeroCardProfilePopup.UpdateOnlyContentsUI(); /* Stat UI */
	}

	// Event Callback
	private void OnStorageBtnClick()
	{
		// The click sound plays even when the popup is already open.
		GL.Inst.SoundMgr.PlayGlobalSound (GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		// Only one storage popup at a time; the reference is cleared again in
		// StoragePopupDestroyCallBack.
		if (m_MiniItemStoragePopup != null) return;
		
		m_MiniItemStoragePopup				= GL.Inst.PopupMgr.ShowPopup<MiniItemStoragePopup>();
		m_MiniItemStoragePopup.m_TerritoryHeroData = m_TerritoryHeroData;
		
		// When the storage popup is destroyed, the reference is released and the layout is
		// restored.
		m_MiniItemStoragePopup.DestroyCallBack	= StoragePopupDestroyCallBack;
		
		SetStoragePopupOpen(true);
	}
	
	private void StoragePopupDestroyCallBack()
	{
		m_MiniItemStoragePopup = null;
		
		SetStoragePopupOpen(false);
	}
	
	private void SetStoragePopupOpen(bool isOpen)
	{
		// While storage is open, the equipment background is hidden and the inventory background
		// grows from 190 to 280 in height.
		m_EquipUIBGSpriteObj.SetActive(!isOpen);

		GL.Inst.StretchUIWidget(m_InvenBGSprite, m_InvenBGSprite.width, isOpen ? 280 : 190);
		
		// The slot at index 8 has its collider turned off while storage is open, so it takes no
		// clicks or drops.
		PopupCommonItemSlotUI	questSlot			= m_EquipSlot[8];
		
		// Unity's bool conversion treats a destroyed component as false, so a destroyed slot is
		// skipped like a null one.
		if (questSlot)
		{
			BoxCollider	collider	= questSlot.gameObject.GetComponent<BoxCollider>();
			
			if (collider)
			{
				collider.enabled		= !isOpen;
			}
		}
	}
}

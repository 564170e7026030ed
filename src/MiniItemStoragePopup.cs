using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small storage window opened beside a hero's item page: one slot per unit of the territory's
/// storage capacity, holding the stored items, so items can be dragged between the hero and the
/// storage. m_TerritoryHeroData must be set right after ShowPopup; the hero's popup closes this one
/// with ParentPopupClose.
/// </summary>
public class MiniItemStoragePopup : MiniFramePopupBase
{
	private const float POPUP_WIDTH = 420.0f;
	private const float POPUP_HEIGHT = 560.0f;
	private const int ITEM_PER_LINE_COUNT = 5;
	private const float ITEM_WIDTH_GAP = 69.0f;
	private const float ITEM_HEIGHT_GAP = 67.0f;

	public TerritoryHeroData m_TerritoryHeroData;

	private TerritoryData m_TerritoryData;

	private GameObject m_ContentsUIObj;
	private GameObject m_ScrollViewObj;
	private GameObject m_ItemSrcObj;
	private UIScrollView m_ScrollView;

	private Dictionary<int, PopupCommonItemSlotUI> m_SlotUIDict = new Dictionary<int, PopupCommonItemSlotUI>();
	private List<UIHeroItemContainer> m_SlotContainerList = new List<UIHeroItemContainer>();

	public MiniItemStoragePopup() : base()
	{
		m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
	}

	public override void LateLoadPopup()
	{
		m_TerritoryData.HeroItemDataUpdatedCallBack += SetTableUIData;
		SetTableUIData();

		base.LateLoadPopup();
	}

	public override void DestroyPopup()
	{
		m_TerritoryData.HeroItemDataUpdatedCallBack -= SetTableUIData;

		base.DestroyPopup();
	}

	public void ParentPopupClose()
	{
		HidePopup();
	}

	protected override void InitVariables()
	{
		base.InitVariables();

		m_PopupWidth = POPUP_WIDTH;
		m_PopupHeight = POPUP_HEIGHT;
	}

	protected override void FindGameObjects()
	{
		m_PopupRootObj = Instantiate(Resources.Load("Prefabs/Popup/MiniItemStoragePopup")) as GameObject;
		m_PopupRootObj.transform.parent = GL.Inst.GameUIRootObj.transform;

		m_PopupPanelObj = m_PopupRootObj.transform.Find("PopupPanel").gameObject;
		m_ContentsUIObj = m_PopupPanelObj.transform.Find("ContentsUI").gameObject;
		m_ScrollViewObj = m_ContentsUIObj.transform.Find("StorageUI/ScrollUI/ScrollView").gameObject;
		m_ScrollView = m_ScrollViewObj.GetComponent<UIScrollView>();

		// The item template stays hidden; each stored item is a clone of it.
		m_ItemSrcObj = GL.Inst.LoadCommonItemUI(m_ContentsUIObj);
		m_ItemSrcObj.SetActive(false);

		base.FindGameObjects();
	}

	protected override void SetCommonFrameUIData()
	{
		m_CommonFrameUI.Title = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.MiniItemStoragePopup);
	}

	/// <summary>
	/// Rebuilds every slot and item, since items may have moved between the hero and storage.
	/// </summary>
	private void SetTableUIData()
	{
		m_SlotUIDict.Clear();
		m_SlotContainerList.Clear();
		NGUITools.DestroyChildren(m_ScrollViewObj.transform);

		int maxItemCount = m_TerritoryData.GetMaxStoageCount();
		for (int i = 0; i < maxItemCount; ++i)
		{
			GameObject slotObj = GL.Inst.LoadCommonItemSlotUI(m_ScrollViewObj);
			slotObj.name = string.Format("Slot{0}", i);
			slotObj.transform.localPosition = new Vector3(ITEM_WIDTH_GAP * (i % ITEM_PER_LINE_COUNT), -ITEM_HEIGHT_GAP * (i / ITEM_PER_LINE_COUNT), 0.0f);
			// Configured while inactive, so the slot starts with its store type and ID in place.
			slotObj.SetActive(false);

			PopupCommonItemSlotUI slotUI = slotObj.AddComponent<PopupCommonItemSlotUI>();
			slotUI.ItemStoreType = GLEnum.ItemStoreType.Storage;
			slotUI.SlotID = i;
			slotUI.IsEquipSlot = false;
			m_SlotUIDict.Add(i, slotUI);
			slotObj.SetActive(true);
			m_SlotContainerList.Add(slotUI.DragDropContainer);
		}

		foreach (PopupCommonItemSlotUI slotUI in m_SlotUIDict.Values)
		{
			slotUI.NeighborContainerList = m_SlotContainerList;
		}

		foreach (ITerritoryHeroItemData itemData in m_TerritoryData.GetTerritoryStorageItemDataList())
		{
			PopupCommonItemSlotUI slotUI = null;
			if (itemData == null || !m_SlotUIDict.TryGetValue(itemData.CurSlotID, out slotUI))
				continue;

			GameObject itemObj = NGUITools.AddChild(slotUI.gameObject, m_ItemSrcObj);
			PopupCommonItemUI itemUI = itemObj.AddComponent<PopupCommonItemUI>();
			itemUI.m_TerritoryHeroData = m_TerritoryHeroData;
			itemUI.m_TerritoryHeroItemData = itemData;
			itemUI.m_HeroItemData = itemData.ItemGainedData.HeroItemData;
			itemObj.SetActive(true);
		}

		m_ScrollView.ResetPosition();
	}
}

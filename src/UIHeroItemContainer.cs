using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drop target for hero items (an equip slot, an inventory or storage slot, or a dummy background
/// that stands for the whole store). An equip slot takes only the item types in ItemTypeList; a
/// dummy takes what one of its neighbours takes. CheckContainerItemChange reports through
/// ContainerItemChangeCallBack whether an item now sits in it.
/// </summary>
[AddComponentMenu("Project/Popup/Common/UIHeroItemContainer")]
public class UIHeroItemContainer : UIDragDropContainerExtend
{
	private GLEnum.ItemStoreType		m_ItemStoreType = GLEnum.ItemStoreType.None;
	private List<UIHeroItemContainer>	m_NeighborContainerList;
	private List<GLEnum.ItemType>		m_ItemTypeList;
	private int							m_SlotID = -1;
	private bool						m_IsDummy;

	public Action<bool>					ContainerItemChangeCallBack;

	#region Properties

	public GLEnum.ItemStoreType ItemStoreType
	{
		get { return m_ItemStoreType; }
		set { m_ItemStoreType = value; }
	}

	/// <summary>
	/// The slots a drop on this one may fall through to.
	/// </summary>
	public List<UIHeroItemContainer> NeighborContainerList
	{
		get { return m_NeighborContainerList; }
		set { m_NeighborContainerList = value; }
	}

	public List<GLEnum.ItemType> ItemTypeList
	{
		get { return m_ItemTypeList; }
		set { m_ItemTypeList = value; }
	}

	public int SlotID
	{
		get { return m_SlotID; }
		set { m_SlotID = value; }
	}

	public bool IsDummy
	{
		get { return m_IsDummy; }
		set { m_IsDummy = value; }
	}

	#endregion

	#region Public

	public void CheckContainerItemChange()
	{
		if (ContainerItemChangeCallBack != null)
			ContainerItemChangeCallBack(IsExistItem());
	}

	public bool IsMatchItemType(GLEnum.ItemType itemType)
	{
		if (m_IsDummy)
		{
			if (m_NeighborContainerList == null || m_NeighborContainerList.Count == 0)
				return !IsEquipSlot;

			foreach (UIHeroItemContainer container in m_NeighborContainerList)
			{
				if (container != null && container.IsMatchItemType(itemType))
					return true;
			}
			return false;
		}

		// Inventory and storage slots take any item; an equip slot only its own types.
		if (!IsEquipSlot)
			return true;

		return (m_ItemTypeList != null) && m_ItemTypeList.Contains(itemType);
	}

	/// <summary>
	/// Tells the player that no slot of this store can take the item.
	/// </summary>
	public void ShowContrainerErrorMessage()
	{
		GLEnum.MessageStringType message = GLEnum.MessageStringType.ItemTransFailFindEquipSlot;
		switch (m_ItemStoreType)
		{
			case GLEnum.ItemStoreType.Inventory:	message = GLEnum.MessageStringType.ItemTransFailInvenFull; break;
			case GLEnum.ItemStoreType.Storage:		message = GLEnum.MessageStringType.ItemTransFailStorageFull; break;
		}

		GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, message);
	}

	/// <summary>
	/// The item UIs held now, in child order.
	/// </summary>
	public List<PopupCommonItemUI> GetItemList()
	{
		List<PopupCommonItemUI> itemList = new List<PopupCommonItemUI>();
		Transform tr = (reparentTarget != null) ? reparentTarget : transform;
		foreach (Transform child in tr)
		{
			PopupCommonItemUI itemUI = child.GetComponent<PopupCommonItemUI>();
			if (itemUI != null)
				itemList.Add(itemUI);
		}
		return itemList;
	}

	/// <summary>
	/// Data of the first item held, or null when empty.
	/// </summary>
	public HeroItemData GetHeroItemData()
	{
		UIHeroItemUI itemUI = GetFirstItemUI();
		return (itemUI == null) ? null : itemUI.m_HeroItemData;
	}

	public TerritoryData.ItemGainedData GetHeroItemGainedData()
	{
		UIHeroItemUI itemUI = GetFirstItemUI();
		return (itemUI == null || itemUI.m_TerritoryHeroItemData == null) ? null : itemUI.m_TerritoryHeroItemData.ItemGainedData;
	}

	#endregion

	private UIHeroItemUI GetFirstItemUI()
	{
		Transform tr = (reparentTarget != null) ? reparentTarget : transform;
		foreach (Transform child in tr)
		{
			UIHeroItemUI itemUI = child.GetComponent<UIHeroItemUI>();
			if (itemUI != null)
				return itemUI;
		}
		return null;
	}
}

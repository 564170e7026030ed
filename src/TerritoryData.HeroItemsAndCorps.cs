/*
 * Keeps the client-side state for hero items, the "looked at" marks on new items, and hero corps,
 * and answers UI questions about them. Item moves are gathered in m_HeroTransItemDataList and
 * rebuilt into storage, equipment and inventory lists that go to the server in one
 * HeroItemTransfer request. The reply comes back through HeroItemTransferCallBack, which calls the
 * one-shot m_HeroItemTransResultCallBack. Seen items are marked locally in m_ItemGainedDataDict
 * right away and sent in batches from m_LookedItemGainedIDList. Corps queries read
 * m_HeroCorpsDataDict, and a corps with no master counts only until its assignment interval runs
 * out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TerritoryData : IArmCorpsData
{
	public partial class LandData : IQuickButtonTaskData
	{
		/// <summary>
		/// Where and what kind of land slot this is. The property setters store values as they
		/// come, with no checks.
		/// </summary>
		private GLEnum.TerritoryLandIndex m_LandIndex;

		private GLEnum.TerritoryLandType m_LandType;

		/// <summary>
		/// Points back to the territory that owns this land.
		/// </summary>
		private TerritoryData m_TerritoryData;

		private BuildingData m_BuildingData;

		private GLEnum.BuildingStatus m_BuildingStatus;

		private DateTime m_BuildStartTime;

		private long m_BuildReqTime;

		private int m_BuildingLevel;

		private long m_HiredID;

		private DateTime m_DeployTime;

		private bool m_IsCheckingComplete;

		public GLEnum.TerritoryLandIndex LandIndex
		{
			get
			{
				return m_LandIndex;
			}
			set
			{
				m_LandIndex = value;
			}
		}

		public GLEnum.TerritoryLandType LandType
		{
			get
			{
				return m_LandType;
			}
			set
			{
				m_LandType = value;
			}
		}

		public TerritoryData Territory
		{
			get
			{
				return m_TerritoryData;
			}
			set
			{
				m_TerritoryData = value;
			}
		}

		public BuildingData Building
		{
			get
			{
				return m_BuildingData;
			}
			set
			{
				m_BuildingData = value;
			}
		}

		public GLEnum.BuildingStatus BuildingStatus
		{
			get
			{
				return m_BuildingStatus;
			}
			set
			{
				m_BuildingStatus = value;
			}
		}

		/// <summary>
		/// Starts every new land with m_IsCheckingComplete false.
		/// </summary>
		public LandData()
		{
			m_IsCheckingComplete = false;
		}
	}

	/// <summary>
	/// Sorts heroes. When the HeroOrderPriorityTerr config flag is on and m_TerrSimpleData is set,
	/// it compares the GetTerrInfoData results for each hero's TerritoryID first and uses the
	/// heroes' own CompareTo only to break ties. In every other case, including a null
	/// m_TerrSimpleData, only the heroes' own CompareTo is used.
	/// </summary>
	private class AllTerritoryHeroSort : IComparer<TerritoryHeroData>
	{
		public TerritorySimpleData m_TerrSimpleData;

		public int Compare(TerritoryHeroData x, TerritoryHeroData y)
		{
			if (DM.Inst.ConfigData.HeroOrderPriorityTerr)
			{
				if (m_TerrSimpleData != null)
				{
					int num = m_TerrSimpleData.GetTerrInfoData(x.TerritoryID).CompareTo(m_TerrSimpleData.GetTerrInfoData(y.TerritoryID));
					if (num != 0)
					{
						return num;
					}
					return x.CompareTo(y);
				}
				return x.CompareTo(y);
			}
			return x.CompareTo(y);
		}
	}

	/// <summary>
	/// Sorts items by ascending CurSlotID, so slot 0 comes before slot 3.
	/// </summary>
	private class TerritoryHeroSort : IComparer<ITerritoryHeroItemData>
	{
		public int Compare(ITerritoryHeroItemData x, ITerritoryHeroItemData y)
		{
			return x.CurSlotID.CompareTo(y.CurSlotID);
		}
	}

	/// <summary>
	/// Builds the hero's inventory as it will be after the pending moves. Pending moves with
	/// TargetStoreType 1 are added with their target slot. If one came from Inventory, the hero's
	/// current copy is skipped because the move already stands for it. Moves with TransStoreType 1
	/// are counts leaving the inventory. Example: the hero holds item 7 x5 and a move takes out 2,
	/// so the entry is 5, then 3. If the move took out all 5, the entry would reach 0 and be
	/// dropped. Dictionary.Add throws if an ItemGainedID shows up twice among matching moves.
	/// </summary>
	public List<HeroTransItemInfoData> GetInvenItemInfoList(TerritoryHeroData heroData)
	{
		Dictionary<long, HeroTransItemInfoData> dictionary = new Dictionary<long, HeroTransItemInfoData>();
		List<long> list = new List<long>();
		Dictionary<long, int> dictionary2 = new Dictionary<long, int>();
		using (List<HeroTransItemData>.Enumerator enumerator = m_HeroTransItemDataList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				HeroTransItemData current = enumerator.Current;
				if (current.TargetStoreType == 1)
				{
					switch ((GLEnum.ItemStoreType)current.TransStoreType)
					{
					case GLEnum.ItemStoreType.Equiped:
						dictionary.Add(current.ItemGainedID, new HeroTransItemInfoData(current.ItemGainedID, current.TargetSlotID, current.ItemCount));
						break;
					case GLEnum.ItemStoreType.Inventory:
						dictionary.Add(current.ItemGainedID, new HeroTransItemInfoData(current.ItemGainedID, current.TargetSlotID, current.ItemCount));
						list.Add(current.ItemGainedID);
						break;
					case GLEnum.ItemStoreType.Storage:
						dictionary.Add(current.ItemGainedID, new HeroTransItemInfoData(current.ItemGainedID, current.TargetSlotID, current.ItemCount));
						break;
					}
				}
				else if (current.TransStoreType == 1)
				{
					// The counts stored here are subtracted in the second loop.
					dictionary2.Add(current.ItemGainedID, current.ItemCount);
				}
			}
		}
		foreach (TerritoryHeroData.InvenData invenItemData in heroData.GetInvenItemDataList())
		{
			long itemGainedID = invenItemData.ItemGainedID;
			// Items already moved within the inventory keep the slot and count taken from the move
			// record.
			if (list.Contains(itemGainedID))
			{
				continue;
			}
			if (dictionary.ContainsKey(itemGainedID))
			{
				HeroTransItemInfoData item = dictionary[itemGainedID];
				item.ItemCount += invenItemData.ItemCount;
			}
			else
			{
				dictionary.Add(itemGainedID, new HeroTransItemInfoData(itemGainedID, invenItemData.SlotID, invenItemData.ItemCount));
			}
			if (dictionary2.ContainsKey(itemGainedID) && dictionary.ContainsKey(itemGainedID))
			{
				HeroTransItemInfoData item2 = dictionary[itemGainedID];
				item2.ItemCount -= dictionary2[itemGainedID];
				// Only a remainder of exactly zero removes the entry. Any other value stays in the
				// list.
				if (item2.ItemCount == 0)
				{
					dictionary.Remove(itemGainedID);
				}
			}
		}
		List<HeroTransItemInfoData> list2 = new List<HeroTransItemInfoData>(dictionary.Values);
		// The order comes from HeroTransItemInfoData's own comparison.
		list2.Sort();
		return list2;
	}

	/// <summary>
	/// True while any move is still waiting to be sent.
	/// </summary>
	public bool IsExistHeroItemTransData()
	{
		return m_HeroTransItemDataList.Count > 0;
	}

	/// <summary>
	/// Stores the callback before sending. A server reply with code 0 fires it once with true, and
	/// any other code fires it once with false.
	/// </summary>
	public void CheckHeroItemTransData(long hiredID, Action<bool> heroItemTransResultCallBack)
	{
		m_HeroItemTransResultCallBack = heroItemTransResultCallBack;
		CheckHeroItemTransData(hiredID);
	}

	/// <summary>
	/// Nothing is sent when no moves are pending. Any callback stored by the overload above then
	/// stays in place for a later reply.
	/// </summary>
	public void CheckHeroItemTransData(long hiredID)
	{
		if (m_HeroTransItemDataList.Count == 0)
		{
			return;
		}
		TerritoryHeroData heroData = GetHeroData(hiredID);
		List<HeroTransItemInfoData> storageInfoList = GetStorageItemInfoList(heroData);
		List<HeroTransItemInfoData> invenInfoList = null;
		// An unknown hiredID makes heroData null. The storage list is still built, but the
		// equipment and inventory lists go out as null.
		List<HeroTransItemInfoData> litInfoList = ((heroData == null) ? null : GetEquipItemInfoList(heroData));
		if (heroData != null)
		{
			invenInfoList = GetInvenItemInfoList(heroData);
		}
		// HeroItemTransferCallBack hides this popup only after CheckNTCommonCBData accepts the
		// reply.
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.HeroItemTransfer(hiredID, storageInfoList, litInfoList, invenInfoList, HeroItemTransferCallBack);
	}

	public void MoveHeroItemTransData(ITerritoryHeroItemData territoryHeroItemData, HeroItemData heroItemData, TerritoryHeroData territoryHeroData, GLEnum.ItemStoreType targetStoreType, int slotID)
	{
		// A single item (count 1 or less) is moved locally and sent at once, with no loading
		// popup. territoryHeroData must not be null here, because its HiredID and item lists are
		// read.
		if (territoryHeroItemData.ItemCount <= 1)
		{
			TransItemPosition(territoryHeroItemData, targetStoreType, territoryHeroItemData.ItemCount, slotID);
			List<HeroTransItemInfoData> storageInfoList = GetStorageItemInfoList(territoryHeroData);
			List<HeroTransItemInfoData> equipItemInfoList = GetEquipItemInfoList(territoryHeroData);
			List<HeroTransItemInfoData> invenItemInfoList = GetInvenItemInfoList(territoryHeroData);
			GL.Inst.HttpNetMgr.HeroItemTransfer(territoryHeroData.HiredID, storageInfoList, equipItemInfoList, invenItemInfoList, HeroItemTransferCallBack);
			return;
		}
		// A stack of more than one opens HeroItemMovePopup and passes it all the move details
		// instead of sending anything.
		HeroItemMovePopup heroItemMovePopup = GL.Inst.PopupMgr.ShowPopup<HeroItemMovePopup>();
		heroItemMovePopup.m_TerritoryHeroItemData = territoryHeroItemData;
		heroItemMovePopup.m_HeroItemData = heroItemData;
		heroItemMovePopup.m_TerritoryHeroData = territoryHeroData;
		heroItemMovePopup.m_TargetItemStoreType = targetStoreType;
		heroItemMovePopup.m_SlotID = slotID;
	}

	private void HeroItemTransferCallBack(CommonCBData cbData)
	{
		// If the common check rejects the reply, the method returns without hiding the loading
		// popup or firing the result callback.
		if (!GL.Inst.CheckNTCommonCBData(cbData))
		{
			return;
		}
		GL.Inst.HideLoadingPopup();
		HeroItemTransferCBData heroItemTransferCBData = cbData as HeroItemTransferCBData;
		switch (heroItemTransferCBData.TransResCode)
		{
		// Code 0 means success. The stored callback is cleared after it runs, so later replies
		// cannot fire it again.
		case 0:
			if (m_HeroItemTransResultCallBack != null)
			{
				m_HeroItemTransResultCallBack(true);
				m_HeroItemTransResultCallBack = null;
			}
			break;
		case 1:
			// Codes 1 to 6 each show their own failure message. Closing the alert goes to
			// HeroItemTransFaillCallBack, which reports false.
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLord, HeroItemTransFaillCallBack);
			break;
		case 2:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvalidHero, HeroItemTransFaillCallBack);
			break;
		case 3:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvalidSlot, HeroItemTransFaillCallBack);
			break;
		case 4:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailLackSpace, HeroItemTransFaillCallBack);
			break;
		case 5:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailInvaidCount, HeroItemTransFaillCallBack);
			break;
		case 6:
			GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.ItemTransFailTitle, GLEnum.MessageStringType.ItemTransFailSamePosition, HeroItemTransFaillCallBack);
			break;
		default:
			// Any other code reports failure right away, with no alert.
			HeroItemTransFaillCallBack(false);
			break;
		}
	}

	/// <summary>
	/// Ignores isOK and always reports false to the stored callback, then clears it.
	/// </summary>
	private void HeroItemTransFaillCallBack(bool isOK)
	{
		if (m_HeroItemTransResultCallBack != null)
		{
			m_HeroItemTransResultCallBack(false);
			m_HeroItemTransResultCallBack = null;
		}
	}

	/// <summary>
	/// Removes the item from the place its ItemStoreType names. Equipped and inventory items need
	/// heroData; storage items are removed from the territory. The gained-item record is removed in
	/// every case, even when heroData was null and only a warning was logged. A null itemData does
	/// nothing.
	/// </summary>
	public void RemoveHeroItemData(ITerritoryHeroItemData itemData, TerritoryHeroData heroData)
	{
		if (itemData == null)
		{
			return;
		}
		switch (itemData.ItemStoreType)
		{
		case GLEnum.ItemStoreType.Equiped:
			if (heroData == null)
			{
				GL.Inst.DebugLogWarning("TerritoryData::RemoveItemData - Equiped:TerritoryHeroData is null");
			}
			else
			{
				heroData.RemoveEquipItemData(itemData.ItemGainedID);
			}
			break;
		case GLEnum.ItemStoreType.Inventory:
			if (heroData == null)
			{
				GL.Inst.DebugLogWarning("TerritoryData::RemoveItemData - Inventory:TerritoryHeroData is null");
			}
			else
			{
				heroData.RemoveInvenItemData(itemData.ItemGainedID);
			}
			break;
		case GLEnum.ItemStoreType.Storage:
			RemoveItemStorageData(itemData.ItemGainedID);
			break;
		}
		RemoveItemGainedData(itemData.ItemGainedID);
	}

	public bool IsExistLookedItemGainedID(long itemGainedID)
	{
		return m_LookedItemGainedIDList.Contains(itemGainedID);
	}

	/// <summary>
	/// IDs that are already queued, or missing from m_ItemGainedDataDict, are ignored. ItemState is
	/// set to true right away, so the new-item checks stop flagging the item before the batch is
	/// sent.
	/// </summary>
	public void AddLookedItemGainedID(long itemGainedID)
	{
		if (m_LookedItemGainedIDList.Contains(itemGainedID))
		{
			return;
		}
		ItemGainedData itemGainedData = null;
		if (m_ItemGainedDataDict.TryGetValue(itemGainedID, out itemGainedData))
		{
			m_LookedItemGainedIDList.Add(itemGainedID);
			itemGainedData.ItemState = true;
		}
	}

	public void SendLookedItemGainedIDListData()
	{
		if (m_LookedItemGainedIDList.Count != 0)
		{
			// The queue is copied and then cleared before the request, so IDs added while it is in
			// flight start a new batch. HeroItemLookCallBack does not look at the reply.
			List<long> list = new List<long>(m_LookedItemGainedIDList);
			m_LookedItemGainedIDList.Clear();
			GL.Inst.HttpNetMgr.HeroItemLook(list, HeroItemLookCallBack);
		}
	}

	/// <summary>
	/// An item counts as new while its gained record has ItemState false. Storage entries with no
	/// gained record are skipped.
	/// </summary>
	public bool IsNewHeroItemInStorage()
	{
		ItemGainedData itemGainedData = null;
		foreach (ItemStorageData value in m_ItemStorageDataDict.Values)
		{
			m_ItemGainedDataDict.TryGetValue(value.ItemGainedID, out itemGainedData);
			if (itemGainedData != null && !itemGainedData.ItemState)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsNewHeroItemInHero(long hiredID)
	{
		ItemGainedData itemGainedData = null;
		// -1 means every hero that is not moving. It returns true at the first unseen inventory or
		// equipped item it finds.
		if (hiredID == -1)
		{
			foreach (TerritoryHeroData item in GetTerritoryHeroDataList(isMovingHero: false))
			{
				foreach (TerritoryHeroData.InvenData invenItemData in item.GetInvenItemDataList())
				{
					m_ItemGainedDataDict.TryGetValue(invenItemData.ItemGainedID, out itemGainedData);
					if (!(itemGainedData == null) && !itemGainedData.ItemState)
					{
						return true;
					}
				}
				foreach (TerritoryHeroData.ItemData equipItemData in item.GetEquipItemDataList())
				{
					m_ItemGainedDataDict.TryGetValue(equipItemData.ItemGainedID, out itemGainedData);
					if (!(itemGainedData == null) && !itemGainedData.ItemState)
					{
						return true;
					}
				}
			}
			return false;
		}
		TerritoryHeroData heroData = GetHeroData(hiredID);
		// An unknown hero has no new items.
		if (heroData == null)
		{
			return false;
		}
		foreach (TerritoryHeroData.InvenData invenItemData2 in heroData.GetInvenItemDataList())
		{
			m_ItemGainedDataDict.TryGetValue(invenItemData2.ItemGainedID, out itemGainedData);
			if (!(itemGainedData == null) && !itemGainedData.ItemState)
			{
				return true;
			}
		}
		foreach (TerritoryHeroData.ItemData equipItemData2 in heroData.GetEquipItemDataList())
		{
			m_ItemGainedDataDict.TryGetValue(equipItemData2.ItemGainedID, out itemGainedData);
			if (!(itemGainedData == null) && !itemGainedData.ItemState)
			{
				return true;
			}
		}
		return false;
	}

	public void SetNewHeroItemUIData()
	{
		// Computed before TerritoryBuildingStatusChangedCallBack runs, then used for the Hero
		// button's new mark.
		bool visible = IsNewHeroItemInHero(-1L);
		if (TerritoryBuildingStatusChangedCallBack != null)
		{
			TerritoryBuildingStatusChangedCallBack();
		}
		MainUIManager.Inst.SetBtnNewMark(GLEnum.MainButtonType.Hero, visible);
	}

	/// <summary>
	/// Queues every unseen inventory and equipped item of this hero through AddLookedItemGainedID.
	/// That marks the items seen locally and lines them up for SendLookedItemGainedIDListData.
	/// </summary>
	public void SetLookHeroItem(TerritoryHeroData heroData)
	{
		if (heroData == null)
		{
			return;
		}
		ItemGainedData itemGainedData = null;
		foreach (TerritoryHeroData.InvenData invenItemData in heroData.GetInvenItemDataList())
		{
			m_ItemGainedDataDict.TryGetValue(invenItemData.ItemGainedID, out itemGainedData);
			if (!(itemGainedData == null) && !itemGainedData.ItemState)
			{
				AddLookedItemGainedID(invenItemData.ItemGainedID);
			}
		}
		foreach (TerritoryHeroData.ItemData equipItemData in heroData.GetEquipItemDataList())
		{
			m_ItemGainedDataDict.TryGetValue(equipItemData.ItemGainedID, out itemGainedData);
			if (!(itemGainedData == null) && !itemGainedData.ItemState)
			{
				AddLookedItemGainedID(equipItemData.ItemGainedID);
			}
		}
	}

	/// <summary>
	/// Does the same for storage items. Passing null asks GetTerritoryStorageItemDataList for the
	/// territory's storage list.
	/// </summary>
	public void SetLookHeroItemStorage()
	{
		foreach (ITerritoryHeroItemData territoryStorageItemData in GetTerritoryStorageItemDataList(null))
		{
			if (!territoryStorageItemData.ItemGainedData.ItemState)
			{
				AddLookedItemGainedID(territoryStorageItemData.ItemGainedID);
			}
		}
	}

	private void HeroItemLookCallBack(CommonCBData cbData)
	{
	}

	/// <summary>
	/// Marks the listed items as seen without adding them to the send queue. IDs with no gained
	/// record are skipped.
	/// </summary>
	public void LookedNewItemList(List<long> itemGainedList)
	{
		ItemGainedData itemGainedData = null;
		foreach (long itemGained in itemGainedList)
		{
			if (m_ItemGainedDataDict.TryGetValue(itemGained, out itemGainedData))
			{
				itemGainedData.ItemState = true;
			}
		}
	}

	/// <summary>
	/// Decides whether a building shows its info bubble. Barracks and AngelHoly show it when
	/// nothing is drilling, and the Laboratory when nothing is being researched. TradingPost shows
	/// it when m_TotalTradeGoldCount is above SecretStorageCount, Warehouse when storage holds an
	/// unseen item, and HellGate when a shrine can be explored. Any other type shows none.
	/// </summary>
	public bool IsShowBuildingPopInfo(GLEnum.BuildingType type)
	{
		switch (type)
		{
		case GLEnum.BuildingType.AngelHoly:
		case GLEnum.BuildingType.BarracksPrimary:
		case GLEnum.BuildingType.BarracksSecondary:
			return GetUnderDrillingCount(type) == 0;
		case GLEnum.BuildingType.Temple:
		{
			// The Temple check also stores its result in m_IsTempleHeroNew. It is true once server
			// time is later than TempleHeroUpdateTime.
			DateTime serverTime = GL.Inst.TimeMgr.ServerTime;
			m_IsTempleHeroNew = serverTime > UserInfoData.TempleHeroUpdateTime;
			return m_IsTempleHeroNew;
		}
		case GLEnum.BuildingType.Laboratory:
			return GetUnderResearchingCount() == 0;
		case GLEnum.BuildingType.TradingPost:
			return m_TotalTradeGoldCount > SecretStorageCount;
		case GLEnum.BuildingType.Warehouse:
			return IsNewHeroItemInStorage();
		case GLEnum.BuildingType.HellGate:
			return IsCanShrineExplore();
		default:
			return false;
		}
	}

	/// <summary>
	/// Counts Temple buildings in m_LandDataDict and in m_TotalLandList and adds the two counts.
	/// </summary>
	public int GetTotalLandTempleCount()
	{
		int num = 0;
		foreach (LandData value in m_LandDataDict.Values)
		{
			if (value.Building != null && value.Building.BuildingType == GLEnum.BuildingType.Temple)
			{
				num++;
			}
		}
		foreach (TotalLandData totalLand in m_TotalLandList)
		{
			if (totalLand.Building != null && totalLand.Building.BuildingType == GLEnum.BuildingType.Temple)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Uses GL.Inst.TargetHeroHiredID once. It is reset to -1 before any popup opens, and also when
	/// the hero cannot be found in the current territory.
	/// </summary>
	public void ShowTargetHeroInfo()
	{
		if (GL.Inst.TargetHeroHiredID != -1)
		{
			TerritoryHeroData heroData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroData(GL.Inst.TargetHeroHiredID);
			if (heroData == null)
			{
				GL.Inst.TargetHeroHiredID = -1L;
				return;
			}
			long targetHeroHiredID = GL.Inst.TargetHeroHiredID;
			GL.Inst.TargetHeroHiredID = -1L;
			// A hero with no hit points gets the healing popup. Any other hero gets the action
			// popup, opened on the Dispatching tab if the hero is dispatching and on Management if
			// not.
			if (heroData.HitPoint <= 0)
			{
				HeroHealingPopup heroHealingPopup = GL.Inst.PopupMgr.ShowPopup<HeroHealingPopup>();
				heroHealingPopup.TerritoryData = this;
				heroHealingPopup.ActiveTab = GLEnum.HeroHealingType.HeroHealing;
				heroHealingPopup.TargetHiredID = targetHeroHiredID;
			}
			else
			{
				HeroActionPopup heroActionPopup = GL.Inst.PopupMgr.ShowPopup<HeroActionPopup>();
				heroActionPopup.ActiveTab = (IsDispatchingHero(heroData) ? GLEnum.HeroActionType.Dispatching : GLEnum.HeroActionType.Management);
				heroActionPopup.TargetHiredID = targetHeroHiredID;
			}
		}
	}

	/// <summary>
	/// Hands the three report counters to the feedback UI and then zeroes them, so each batch shows
	/// once. Nothing happens when all three are zero.
	/// </summary>
	public void ShowTerritoryReport()
	{
		if (m_DeployReportCount == 0 && m_PatrolReportCount == 0 && m_PresentCount == 0)
		{
			return;
		}
		GL.Inst.FeedbackUI.UpdateReportData(m_DeployReportCount, m_PatrolReportCount, m_PresentCount);
		m_DeployReportCount = 0;
		m_PatrolReportCount = 0;
		m_PresentCount = 0;
	}

	public void ClearHeroCorpsData()
	{
		m_HeroCorpsDataDict.Clear();
	}

	/// <summary>
	/// A duplicate CorpsID keeps the existing entry and logs a warning.
	/// </summary>
	public void AddHeroCorpsData(HeroCorpsData corpsData)
	{
		if (m_HeroCorpsDataDict.ContainsKey(corpsData.CorpsID))
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddHeroCorpsData " + corpsData.CorpsID + " is already exist");
		}
		else
		{
			m_HeroCorpsDataDict.Add(corpsData.CorpsID, corpsData);
		}
	}

	public void RemoveHeroCorpsData(long corpsID)
	{
		if (m_HeroCorpsDataDict.ContainsKey(corpsID))
		{
			m_HeroCorpsDataDict.Remove(corpsID);
		}
		else
		{
			GL.Inst.DebugLogWarning("TerritoryData::RemoveHeroCorpsData " + corpsID + " is not exist");
		}
	}

	/// <summary>
	/// Replaces any corps with the same CorpsID. A null argument is ignored.
	/// </summary>
	public void UpdateHeroCorpsData(HeroCorpsData corpsData)
	{
		if (corpsData == null)
		{
			return;
		}
		if (m_HeroCorpsDataDict.ContainsKey(corpsData.CorpsID))
		{
			m_HeroCorpsDataDict.Remove(corpsData.CorpsID);
		}
		AddHeroCorpsData(corpsData);
	}

	/// <summary>
	/// Joins the hired IDs of every corps into one list.
	/// </summary>
	public List<long> GetHeroCorpsHiredIDList()
	{
		List<long> list = new List<long>();
		foreach (HeroCorpsData value in m_HeroCorpsDataDict.Values)
		{
			list.AddRange(value.CorpsHiredIDList());
		}
		return list;
	}

	/// <summary>
	/// Leaves out curCorpsID's members, so that corps' own heroes stay selectable when it is
	/// edited.
	/// </summary>
	public List<long> GetHeroCorpsHiredIDList(long curCorpsID)
	{
		List<long> list = new List<long>();
		foreach (HeroCorpsData value in m_HeroCorpsDataDict.Values)
		{
			if (curCorpsID != value.CorpsID)
			{
				list.AddRange(value.CorpsHiredIDList());
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the first corps whose IsCorpsHero matches, or null when none does.
	/// </summary>
	public HeroCorpsData GetHeroCorpsData(long hiredID)
	{
		foreach (HeroCorpsData value in m_HeroCorpsDataDict.Values)
		{
			if (value.IsCorpsHero(hiredID))
			{
				return value;
			}
		}
		return null;
	}

	public bool IsHeroCorpsData(long hiredID)
	{
		foreach (HeroCorpsData value in m_HeroCorpsDataDict.Values)
		{
			if (value.IsCorpsHero(hiredID))
			{
				return true;
			}
		}
		return false;
	}

	public bool IsHeroCorpsMaster(long hiredID)
	{
		foreach (HeroCorpsData value in m_HeroCorpsDataDict.Values)
		{
			if (value.MasterHiredID == hiredID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Counts every corps except masterless ones whose assignment time (CreatedTime plus
	/// HeroCorpsAssignInterval) has passed. A remaining time of exactly zero still counts here, but
	/// GetHeroCorpsList needs more than zero.
	/// </summary>
	public int AvailableCorpsCount
	{
		get
		{
			int num = 0;
			foreach (HeroCorpsData value in m_HeroCorpsDataDict.Values)
			{
				DateTime completeTime = GL.Inst.TimeMgr.GetCompleteTime(value.CreatedTime, DM.Inst.ManageData.HeroCorpsAssignInterval);
				TimeSpan remainTime = GL.Inst.TimeMgr.GetRemainTime(completeTime);
				if (value.MasterHiredID == -1 && remainTime.TotalSeconds < 0.0)
				{
					continue;
				}
				num++;
			}
			return num;
		}
	}

	/// <summary>
	/// Counts only corps that have a master, meaning MasterHiredID is not -1.
	/// </summary>
	public int HeroCorpsCount
	{
		get
		{
			int num = 0;
			foreach (HeroCorpsData value in m_HeroCorpsDataDict.Values)
			{
				if (value.MasterHiredID != -1)
				{
					num++;
				}
			}
			return num;
		}
	}

	/// <summary>
	/// False if any member hero that can be found has HitPoint exactly 0. Members with no hero data
	/// are ignored.
	/// </summary>
	public bool CanHeroKingdomAction(HeroCorpsData corpsData)
	{
		TerritoryHeroData heroData = null;
		foreach (long item in corpsData.CorpsHiredIDList())
		{
			heroData = GetHeroData(item);
			if (heroData != null && heroData.HitPoint == 0)
			{
				return false;
			}
		}
		return true;
	}

	public HeroCorpsData GetHeroCorpsDataFromFlagID(int flagID)
	{
		foreach (HeroCorpsData value in m_HeroCorpsDataDict.Values)
		{
			if (value.CorpsFlagID == flagID)
			{
				return value;
			}
		}
		return null;
	}

	/// <summary>
	/// Masterless corps are listed only while their remaining assignment time is above zero. Corps
	/// with a master are always listed. The order comes from HeroCorpsData's comparison.
	/// </summary>
	public List<HeroCorpsData> GetHeroCorpsList()
	{
		List<HeroCorpsData> list = new List<HeroCorpsData>();
		foreach (HeroCorpsData value in m_HeroCorpsDataDict.Values)
		{
			if (value.MasterHiredID == -1)
			{
				DateTime completeTime = GL.Inst.TimeMgr.GetCompleteTime(value.CreatedTime, DM.Inst.ManageData.HeroCorpsAssignInterval);
				if (GL.Inst.TimeMgr.GetRemainTime(completeTime).TotalSeconds > 0.0)
				{
					list.Add(value);
				}
			}
			else
			{
				list.Add(value);
			}
		}
		list.Sort();
		return list;
	}

	/// <summary>
	/// Returns the movable heroes that belong to no corps. Members of curHeroData's own corps are
	/// kept, so that hero's corps can be rebuilt.
	/// </summary>
	public List<TerritoryHeroData> GetTerritoryCorpsCommanderableHeroDataList(TerritoryHeroData curHeroData, bool includeLord = false)
	{
		List<TerritoryHeroData> movableHeroDataList = DM.Inst.UserInfoData.CurrTerritoryData.GetMovableHeroDataList(includeLord);
		List<TerritoryHeroData> list = new List<TerritoryHeroData>();
		HeroCorpsData heroCorpsData = null;
		if (curHeroData != null)
		{
			heroCorpsData = GetHeroCorpsData(curHeroData.HiredID);
		}
		List<long> list2 = null;
		list2 = ((heroCorpsData == null) ? GetHeroCorpsHiredIDList() : GetHeroCorpsHiredIDList(heroCorpsData.CorpsID));
		foreach (TerritoryHeroData item in movableHeroDataList)
		{
			if (!list2.Contains(item.HiredID))
			{
				list.Add(item);
			}
		}
		list.Sort();
		return list;
	}

	/// <summary>
	/// Also leaves out heroes deployed to a building, on patrol or in training. Members of
	/// heroCorpsData itself stay eligible.
	/// </summary>
	public List<TerritoryHeroData> GetTerritoryCorpsHeroDataList(HeroCorpsData heroCorpsData, bool includeLord)
	{
		List<TerritoryHeroData> movableHeroDataList = DM.Inst.UserInfoData.CurrTerritoryData.GetMovableHeroDataList(includeLord);
		List<TerritoryHeroData> list = new List<TerritoryHeroData>();
		List<long> list2 = null;
		list2 = ((heroCorpsData == null) ? GetHeroCorpsHiredIDList() : GetHeroCorpsHiredIDList(heroCorpsData.CorpsID));
		foreach (TerritoryHeroData item in movableHeroDataList)
		{
			if (!list2.Contains(item.HiredID) && !IsHeroDeployedBuilding(item.HiredID) && !IsPatrolHero(item.HiredID) && !IsTrainingHero(item.HiredID))
			{
				list.Add(item);
			}
		}
		list.Sort();
		return list;
	}

	/// <summary>
	/// Example: with 3 slots from GetMaxCorpsCount and 2 available corps, another can be created.
	/// </summary>
	public bool CanCreateCorps()
	{
		return AvailableCorpsCount < GetMaxCorpsCount();
	}

	/// <summary>
	/// Lists the flag IDs from 0 to max minus 1 that no live corps uses. Example: with a max of 3
	/// and flags {0, 2} taken, the result is [1]. A flag at or above the max is never offered.
	/// </summary>
	public List<int> GetCorpsFlagList()
	{
		List<int> list = new List<int>();
		HashSet<int> hashSet = new HashSet<int>();
		foreach (HeroCorpsData value in m_HeroCorpsDataDict.Values)
		{
			DateTime completeTime = GL.Inst.TimeMgr.GetCompleteTime(value.CreatedTime, DM.Inst.ManageData.HeroCorpsAssignInterval);
			TimeSpan remainTime = GL.Inst.TimeMgr.GetRemainTime(completeTime);
			if (value.MasterHiredID == -1 && remainTime.TotalSeconds < 0.0)
			{
				continue;
			}
			hashSet.Add(value.CorpsFlagID);
		}
		int maxCorpsCount = GetMaxCorpsCount();
		for (int i = 0; i < maxCorpsCount; i++)
		{
			if (!hashSet.Contains(i))
			{
				list.Add(i);
			}
		}
		return list;
	}

	/// <summary>
	/// The limit comes only from the PlusCreateCorpsPoint building and tech buff, cut down to an
	/// int. It is 0 when there is no buff.
	/// </summary>
	public int GetMaxCorpsCount()
	{
		int num = 0;
		return num + (int)GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.PlusCreateCorpsPoint);
	}

	/// <summary>
	/// Living heroes, with the lord only when includeLordHero is set. A hero in a corps is listed
	/// only if it is that corps' master.
	/// </summary>
	public List<TerritoryHeroData> GetActionHeroDataList(bool includeLordHero)
	{
		List<TerritoryHeroData> list = new List<TerritoryHeroData>(GetTerritoryHeroDataDict(isMovingHero: false).Values);
		List<TerritoryHeroData> list2 = new List<TerritoryHeroData>();
		HeroCorpsData heroCorpsData = null;
		foreach (TerritoryHeroData item in list)
		{
			if (item.HitPoint > 0 && (includeLordHero || !IsLordHero(item)))
			{
				heroCorpsData = GetHeroCorpsData(item.HiredID);
				if (heroCorpsData == null)
				{
					list2.Add(item);
				}
				else if (heroCorpsData.IsCorpsMaster(item))
				{
					list2.Add(item);
				}
			}
		}
		list2.Sort();
		return list2;
	}

	/// <summary>
	/// Living heroes that are not the lord, not deployed, not patrolling, not training and in no
	/// corps.
	/// </summary>
	public List<TerritoryHeroData> GetActionLordHeroDataList()
	{
		List<TerritoryHeroData> list = new List<TerritoryHeroData>(GetTerritoryHeroDataDict(isMovingHero: false).Values);
		List<TerritoryHeroData> list2 = new List<TerritoryHeroData>();
		HeroCorpsData heroCorpsData = null;
		foreach (TerritoryHeroData item in list)
		{
			if (item.HitPoint <= 0 || IsHeroDeployedBuilding(item.HiredID) || IsPatrolHero(item.HiredID) || IsLordHero(item) || IsTrainingHero(item.HiredID))
			{
				continue;
			}
			heroCorpsData = GetHeroCorpsData(item.HiredID);
			if (heroCorpsData == null)
			{
				list2.Add(item);
			}
		}
		list2.Sort();
		return list2;
	}

	/// <summary>
	/// Corps whose MasterHiredID has no entry in m_HeroDataDict add nothing. The order comes from
	/// TerritoryCorpsSort, which is given this territory.
	/// </summary>
	public List<TerritoryHeroData> GetCorpsMasterHeroDataList()
	{
		List<TerritoryHeroData> list = new List<TerritoryHeroData>();
		TerritoryHeroData value = null;
		foreach (HeroCorpsData value2 in m_HeroCorpsDataDict.Values)
		{
			if (m_HeroDataDict.TryGetValue(value2.MasterHiredID, out value))
			{
				list.Add(value);
			}
		}
		TerritoryCorpsSort comparer = new TerritoryCorpsSort
		{
			m_TerritoryData = this
		};
		list.Sort(comparer);
		return list;
	}

	/// <summary>
	/// Gold, wood, food and iron come from this territory's UI counters. Diamonds and the element
	/// resources come from the user info. Any other type returns 0.
	/// </summary>
	public long GetResCount(GLEnum.ReqResourceType resType)
	{
		UserInfoData userInfoData = UserInfoData;
		switch (resType)
		{
		case GLEnum.ReqResourceType.Diamond:
			return userInfoData.DiamondCount;
		case GLEnum.ReqResourceType.Gold:
			return UIGoldCount;
		case GLEnum.ReqResourceType.Wood:
			return UIWoodCount;
		case GLEnum.ReqResourceType.Food:
			return UIFoodCount;
		case GLEnum.ReqResourceType.Iron:
			return UIIronCount;
		case GLEnum.ReqResourceType.Water:
			return userInfoData.WaterCount;
		case GLEnum.ReqResourceType.Fire:
			return userInfoData.FireCount;
		case GLEnum.ReqResourceType.Light:
			return userInfoData.LightCount;
		case GLEnum.ReqResourceType.Wind:
			return userInfoData.WindCount;
		case GLEnum.ReqResourceType.Earth:
			return userInfoData.EarthCount;
		default:
			return 0L;
		}
	}

	/// <summary>
	/// Adds the first Castle or Shrine found, then a Patrol entry that is not a real building, then
	/// every other building. The final order comes from DeployBuildingData's comparison.
	/// </summary>
	public List<DeployBuildingData> GetHeroDeployableBuildingDataList()
	{
		List<DeployBuildingData> list = new List<DeployBuildingData>();
		foreach (LandData value in m_LandDataDict.Values)
		{
			if (value.Building != null && (value.Building.BuildingType == GLEnum.BuildingType.Castle || value.Building.BuildingType == GLEnum.BuildingType.Shrine))
			{
				list.Add(new DeployBuildingData(value.Building));
				break;
			}
		}
		list.Add(new DeployBuildingData(new BuildingData(GLEnum.BuildingType.Patrol)));
		foreach (LandData value2 in m_LandDataDict.Values)
		{
			if (value2.Building != null && value2.Building.BuildingType != GLEnum.BuildingType.Castle && value2.Building.BuildingType != GLEnum.BuildingType.Shrine)
			{
				list.Add(new DeployBuildingData(value2.Building));
			}
		}
		list.Sort();
		return list;
	}

	/// <summary>
	/// A null list does nothing. Each ID is released one at a time.
	/// </summary>
	public void ReleaseTotalArmUnitFromHero(List<long> hiredIDList)
	{
		if (hiredIDList == null)
		{
			return;
		}
		foreach (long hiredID in hiredIDList)
		{
			ReleaseTotalArmUnitFromHero(hiredID);
		}
	}

	/// <summary>
	/// Passes DeployHeroArmUnitList an empty first dictionary and a second one holding every unit
	/// type and count the hero has now. A repeated type in GetArmUnitTypeList would make Add throw.
	/// </summary>
	public void ReleaseTotalArmUnitFromHero(long hiredID)
	{
		TerritoryHeroData heroData = GetHeroData(hiredID);
		if (heroData == null)
		{
			return;
		}
		Dictionary<int, long> dictionary = new Dictionary<int, long>();
		Dictionary<int, long> dictionary2 = new Dictionary<int, long>();
		List<int> armUnitTypeList = heroData.GetArmUnitTypeList();
		foreach (int item in armUnitTypeList)
		{
			dictionary2.Add(item, heroData.GetArmUnitCount(item));
		}
		DeployHeroArmUnitList(hiredID, dictionary, dictionary2);
	}

	/// <summary>
	/// Corps members that are not the master cannot set units. Other heroes are blocked while
	/// patrolling, deployed or training, but the lord hero skips that second check.
	/// </summary>
	public bool CanHeroSetArmunit(long hiredID)
	{
		HeroCorpsData heroCorpsData = GetHeroCorpsData(hiredID);
		if (heroCorpsData != null && heroCorpsData.IsCorpsHero(hiredID) && heroCorpsData.MasterHiredID != hiredID)
		{
			return false;
		}
		if (LordHeroHiredID != hiredID && (IsPatrolHero(hiredID) || IsHeroDeployedBuilding(hiredID) || IsTrainingHero(hiredID)))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Calls the buy-item callback when one is set. It is not cleared afterwards.
	/// </summary>
	public void CallBuyItemDataCallBack()
	{
		if (m_BuyItemDataCallBack != null)
		{
			m_BuyItemDataCallBack();
		}
	}
}

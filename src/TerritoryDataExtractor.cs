/*
 * Each public method reads the current territory and does nothing when there is none. It copies
 * the reply's values into TerritoryData and, for most parts, fires the matching update callback.
 * Parts given as lists are cleared and then rebuilt through TerritoryDataSerializer or
 * KingdomDataSerializer. Item methods first merge the reply's gained items so that storage and
 * hero entries can be linked to them by ItemGainedID. The class keeps no state, so one instance
 * can serve any reply.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Applies the territory parts of a protocol reply to the current territory
/// (DM.Inst.UserInfoData.CurrTerritoryData). A reply carries only what changed, so each part is
/// applied only when its key is in the reply; list parts replace the old list. The keys are those
/// TerritoryDataSerializer reads for the same data.
/// </summary>
public class TerritoryDataExtractor
{
	public TerritoryDataExtractor()
	{
	}

	#region helpers
	/// <summary>
	/// The current territory is read anew on each access. Methods that copy it to a local work on
	/// one territory throughout.
	/// </summary>
	private static TerritoryData CurrTerritory
	{
		get { return DM.Inst.UserInfoData.CurrTerritoryData; }
	}

	/// <summary>
	/// A null reply counts as having no keys, so every method guarded by Has does nothing with it.
	/// </summary>
	private static bool Has(Dictionary<string, object> dataDict, string key)
	{
		return dataDict != null && dataDict.ContainsKey(key);
	}

	/// <summary>
	/// Every time value in a reply is the string under its key, parsed by TimeMgr.ParseExact.
	/// </summary>
	private static DateTime ParseTime(Dictionary<string, object> dataDict, string key)
	{
		return GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, key));
	}

	/// <summary>
	/// Adds the reply's gained items, replacing those already known by ID.
	/// </summary>
	private static void MergeGainedItemData(TerritoryData territoryData, Dictionary<string, object> dataDict)
	{
		foreach (Dictionary<string, object> dict in JsonUtil.GetListValue(dataDict, "ItemGainedList"))
		{
			// Entries already known by the reply's IDs are removed first, so the deserialize call
			// does not leave duplicates. Example: known 5 and 7, reply 7 and 9, result 5, the new
			// 7, and 9.
			territoryData.RemoveItemGainedData(JsonUtil.GetLongValue(dict, "ItemGainedID"));
		}
		TerritoryDataSerializer.JsonDeserializeGainedItemData(dataDict, territoryData);
	}

	/// <summary>
	/// Links the hero's equipped and carried items to their gained data.
	/// </summary>
	private static void LinkHeroItemData(TerritoryData territoryData, TerritoryHeroData heroData)
	{
		// Links each equipped and carried item to its gained data by ItemGainedID, so the gained
		// items must be merged first.
		foreach (TerritoryHeroData.ItemData itemData in heroData.GetEquipItemDataList())
		{
			itemData.ItemGainedData = territoryData.GetItemGainedData(itemData.ItemGainedID);
		}
		foreach (TerritoryHeroData.InvenData invenData in heroData.GetInvenItemDataList())
		{
			invenData.ItemGainedData = territoryData.GetItemGainedData(invenData.ItemGainedID);
		}
	}

	/// <summary>
	/// Fires the callback only when it has subscribers.
	/// </summary>
	private static void CallBack(Action callBack)
	{
		if (callBack != null)
		{
			callBack();
		}
	}
	#endregion

	#region resources
	/// <summary>
	/// Resource counts (each with its update time), production rates and storage.
	/// </summary>
	public void ExtractResourceData(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null)
		{
			return;
		}

		// This collects whether any resource value changed, so subscribers get
		// ResCountUpdatedCallBack only once per reply.
		bool resChanged = false;
		if (Has(dataDict, "GoldCount"))
		{
			territoryData.SetGoldCount(JsonUtil.GetDoubleValue(dataDict, "GoldCount"), ParseTime(dataDict, "GoldCountUpdatedTime"));
			resChanged = true;
		}
		if (Has(dataDict, "FoodCount"))
		{
			territoryData.SetFoodCount(JsonUtil.GetDoubleValue(dataDict, "FoodCount"), ParseTime(dataDict, "FoodCountUpdatedTime"));
			resChanged = true;
		}
		if (Has(dataDict, "WoodCount"))
		{
			territoryData.SetWoodCount(JsonUtil.GetDoubleValue(dataDict, "WoodCount"), ParseTime(dataDict, "WoodCountUpdatedTime"));
			resChanged = true;
		}
		if (Has(dataDict, "IronCount"))
		{
			territoryData.SetIronCount(JsonUtil.GetDoubleValue(dataDict, "IronCount"), ParseTime(dataDict, "IronCountUpdatedTime"));
			resChanged = true;
		}
		// The hero drill count is stored but does not set resChanged, so alone it fires no
		// callback.
		if (Has(dataDict, "HeroDrillCount"))
		{
			territoryData.SetHeroDrillCount(JsonUtil.GetDoubleValue(dataDict, "HeroDrillCount"), ParseTime(dataDict, "HeroDrillCountUpdatedTime"));
		}

		// The six rates come as one group: GoldCountPerHour's key decides for all of them, and the
		// other five are read without their own check.
		if (Has(dataDict, "GoldCountPerHour"))
		{
			territoryData.GoldCountPerHour = JsonUtil.GetDoubleValue(dataDict, "GoldCountPerHour");
			territoryData.FoodCountPerHour = JsonUtil.GetDoubleValue(dataDict, "FoodCountPerHour");
			territoryData.WoodCountPerHour = JsonUtil.GetDoubleValue(dataDict, "WoodCountPerHour");
			territoryData.IronCountPerHour = JsonUtil.GetDoubleValue(dataDict, "IronCountPerHour");
			territoryData.GoodsCountPerDay = JsonUtil.GetDoubleValue(dataDict, "GoodsCountPerDay");
			territoryData.HeroDrillCountPerDay = JsonUtil.GetDoubleValue(dataDict, "HeroDrillCountPerDay");
			resChanged = true;
		}
		if (Has(dataDict, "ResStorageCount"))
		{
			territoryData.ResStorageCount = JsonUtil.GetDoubleValue(dataDict, "ResStorageCount");
			resChanged = true;
		}

		// ResCountUpdatedCallBack fires only after all counts, rates and storage have been
		// applied, so subscribers see a consistent set.
		if (resChanged)
		{
			CallBack(territoryData.ResCountUpdatedCallBack);
		}

		// Goods use their own callback, apart from the other resources.
		if (Has(dataDict, "GoodsCount"))
		{
			territoryData.SetGoodsCount(JsonUtil.GetDoubleValue(dataDict, "GoodsCount"), ParseTime(dataDict, "GoodsCountUpdatedTime"));
			CallBack(territoryData.GoodsCountUpdatedCallBack);
		}
	}

	public void ExtractHiringHeroLineData(Dictionary<string, object> dataDict)
	{
		if (CurrTerritory != null && Has(dataDict, "HiringHeroLineCount"))
		{
			CurrTerritory.HiringHeroLineCount = JsonUtil.GetIntValue(dataDict, "HiringHeroLineCount");
		}
	}

	public void ExtractTotalTradeGoldCountData(Dictionary<string, object> dataDict)
	{
		if (CurrTerritory != null && Has(dataDict, "TotalTradeGoldCount"))
		{
			CurrTerritory.TotalTradeGoldCount = JsonUtil.GetLongValue(dataDict, "TotalTradeGoldCount");
		}
	}

	/// <summary>
	/// The gold a finished trade earned ("TradeGoldCount") is added to the gold waiting to be collected.
	/// </summary>
	public void CalculatorTotalTradeGoldData(Dictionary<string, object> dataDict)
	{
		if (CurrTerritory != null)
		{
			// The trade gold is rounded down before it is added: 12.7 adds 12, and -1.5 adds -2.
			CurrTerritory.TotalTradeGoldCount += (long)Math.Floor(JsonUtil.GetDoubleValue(dataDict, "TradeGoldCount"));
		}
	}

	public void ExtractKingdomVilCurrCountData(Dictionary<string, object> dataDict)
	{
		if (CurrTerritory != null && Has(dataDict, "KingdomVilCurrCount"))
		{
			CurrTerritory.VilCount = JsonUtil.GetIntValue(dataDict, "KingdomVilCurrCount");
		}
	}

	/// <summary>
	/// Where the current territory stands in its kingdom.
	/// </summary>
	public void ExtractTerritoryKingdomData(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		// KingdomID's key decides for the whole kingdom block; the other keys are read without
		// their own check.
		if (territoryData == null || !Has(dataDict, "KingdomID"))
		{
			return;
		}

		territoryData.KingdomID = JsonUtil.GetLongValue(dataDict, "KingdomID");
		territoryData.KingdomAddress = JsonUtil.GetLongValue(dataDict, "KingdomAddress");
		// The integer codes are cast straight to the enums.
		territoryData.KingdomLandID = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(dataDict, "KingdomLandID");
		territoryData.KingdomLandType = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(dataDict, "KingdomLandType");
		territoryData.KingdomLandAddrX = JsonUtil.GetIntValue(dataDict, "KingdomLandAddrX");
		territoryData.KingdomLandAddrY = JsonUtil.GetIntValue(dataDict, "KingdomLandAddrY");
		territoryData.KingdomLandState = (GLEnum.KingdomLandState)JsonUtil.GetIntValue(dataDict, "KingdomLandState");
		territoryData.StateStartTime = ParseTime(dataDict, "StateStartTime");
		territoryData.StateDurationTime = JsonUtil.GetLongValue(dataDict, "StateDurationTime");
	}
	#endregion

	#region lands, research, drill
	public void TerritoryBuildingStatusChanged()
	{
		if (CurrTerritory != null)
		{
			CallBack(CurrTerritory.TerritoryBuildingStatusChangedCallBack);
		}
	}

	/// <summary>
	/// The land's fields are at the top of the reply. The land object is updated in place, since the
	/// territory screen holds it.
	/// </summary>
	public void ExtractLandData(GLEnum.TerritoryLandIndex landID, Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		// The land part counts as present only when BuildingType is in the reply.
		if (territoryData == null || !Has(dataDict, "BuildingType"))
		{
			return;
		}

		TerritoryData.LandData landData = territoryData.GetLandData(landID);
		// A land not known yet is created, given its index, type and territory, and added. HiredID
		// -1 marks a land with no hero on it.
		if (landData == null)
		{
			landData = new TerritoryData.LandData();
			landData.LandIndex = landID;
			landData.LandType = (GLEnum.TerritoryLandType)JsonUtil.GetIntValue(dataDict, "LandType");
			landData.Territory = territoryData;
			landData.HiredID = -1;
			territoryData.AddLandData(landData);
		}

		// If BuildingType were missing, the default -1 would apply; BuildingType.None yields no
		// building data.
		GLEnum.BuildingType buildingType = (GLEnum.BuildingType)JsonUtil.GetIntValue(dataDict, "BuildingType", -1);
		landData.Building = buildingType == GLEnum.BuildingType.None ? null : DM.Inst.GetBuildingData(buildingType);
		landData.BuildingLevel = JsonUtil.GetIntValue(dataDict, "BuildingLevel");
		landData.BuildingStatus = (GLEnum.BuildingStatus)JsonUtil.GetIntValue(dataDict, "BuildingStatus", -1);
		landData.BuildStartTime = ParseTime(dataDict, "BuildStartTime");
		landData.BuildReqTime = JsonUtil.GetLongValue(dataDict, "BuildReqTime");
	}

	/// <summary>
	/// The land stays (the territory screen holds it) but becomes empty; the Destroy status has its
	/// land UI take the building down.
	/// </summary>
	public void RemoveLandData(GLEnum.TerritoryLandIndex landID)
	{
		TerritoryData territoryData = CurrTerritory;
		// This does nothing when there is no territory or no such land.
		TerritoryData.LandData landData = (territoryData != null) ? territoryData.GetLandData(landID) : null;
		if (landData == null)
		{
			return;
		}

		landData.Building = null;
		landData.BuildingLevel = 0;
		landData.BuildingStatus = GLEnum.BuildingStatus.Destroy;
		landData.BuildStartTime = DateTime.MinValue;
		landData.BuildReqTime = 0;
		// Any hero placement on this land goes with the building.
		territoryData.RemoveHeroLandData(landID);
	}

	/// <summary>
	/// The research of techType and its level, from the top of the reply.
	/// </summary>
	public void ExtractTechResearchData(int techType, Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null)
		{
			return;
		}

		// The tech level is applied on its own. A reply with TechLevel and no ResearchStatus
		// updates only the level.
		if (Has(dataDict, "TechLevel"))
		{
			territoryData.SetTechnologyLevel(techType, JsonUtil.GetIntValue(dataDict, "TechLevel"));
		}

		if (!Has(dataDict, "ResearchStatus"))
		{
			return;
		}

		// A research not known yet is created with its tech data and territory and added before
		// its fields are set.
		TerritoryData.TechResearchData researchData = territoryData.GetResearchData(techType);
		if (researchData == null)
		{
			researchData = new TerritoryData.TechResearchData();
			researchData.TechData = DM.Inst.GetTechData(techType);
			researchData.Territory = territoryData;
			territoryData.AddResearchData(researchData);
		}
		researchData.ResearchStatus = (GLEnum.BuildingStatus)JsonUtil.GetIntValue(dataDict, "ResearchStatus", -1);
		researchData.ResearchStartTime = ParseTime(dataDict, "ResearchStartTime");
		researchData.ResearchReqTime = JsonUtil.GetLongValue(dataDict, "ResearchReqTime");
	}

	/// <summary>
	/// The drill of unitType, from the top of the reply.
	/// </summary>
	public void ExtractArmUnitDrillData(int unitType, Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		// DrillStatus's key decides for the whole drill. A drill not known yet is created like the
		// research above.
		if (territoryData == null || !Has(dataDict, "DrillStatus"))
		{
			return;
		}

		TerritoryData.ArmUnitDrillData drillData = territoryData.GetArmUnitDrillData(unitType);
		if (drillData == null)
		{
			drillData = new TerritoryData.ArmUnitDrillData();
			drillData.UnitData = DM.Inst.GetArmUnitData(unitType);
			drillData.Territory = territoryData;
			territoryData.AddArmUnitDrillData(drillData);
		}
		drillData.DrillCount = JsonUtil.GetLongValue(dataDict, "DrillCount");
		drillData.DrillStatus = (GLEnum.BuildingStatus)JsonUtil.GetIntValue(dataDict, "DrillStatus", -1);
		drillData.DrillStartTime = ParseTime(dataDict, "DrillStartTime");
		drillData.DrillReqTime = JsonUtil.GetLongValue(dataDict, "DrillReqTime");
	}

	public void ExtractReduceArmUnitDrillData(int unitType, Dictionary<string, object> dataDict)
	{
		// A reduced drill comes in the same shape as a drill, so the same update applies.
		ExtractArmUnitDrillData(unitType, dataDict);
	}

	/// <summary>
	/// A cancelled drill gives its resources back, so both come in the reply.
	/// </summary>
	public void ExtractCancelArmUnitDrillData(int unitType, Dictionary<string, object> dataDict)
	{
		// The drill is updated first, then the returned resources, which fire
		// ResCountUpdatedCallBack.
		ExtractArmUnitDrillData(unitType, dataDict);
		ExtractResourceData(dataDict);
	}

	/// <summary>
	/// Moves the pending completion notification of a sped-up, finished or cancelled job: the old one
	/// is found by its start and length; the reply's NotifyEndTime (NotifyVariable -1 = none) is the new one.
	/// </summary>
	public void ResetNotifyTimer(GLEnum.CompleteType completeType, int notifyVariable, DateTime startTime, long reqTime, Dictionary<string, object> dataDict)
	{
		string endTime = JsonUtil.GetStringValue(dataDict, "NotifyEndTime");
		// Either a NotifyVariable of -1 (also the default when the key is missing) or an empty
		// NotifyEndTime only removes the old notification. For example, NotifyVariable 3 with no
		// end time removes it.
		if (JsonUtil.GetIntValue(dataDict, "NotifyVariable", -1) == -1 || string.IsNullOrEmpty(endTime))
		{
			GL.Inst.NotifyMgr.RemoveActionTime(completeType, startTime, reqTime);
			return;
		}

		// The reply's territory name is used when present, otherwise the current territory's name,
		// or an empty string with no territory.
		string territoryName = JsonUtil.GetStringValue(dataDict, "NotifyTerritoryName", (CurrTerritory != null) ? CurrTerritory.Name : string.Empty);
		GL.Inst.NotifyMgr.ResetActionTime(startTime, reqTime, completeType, JsonUtil.GetIntValue(dataDict, "NotifyVariable"), territoryName, endTime);
	}
	#endregion

	#region arm units
	public void ExtractArmUnitData(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null || !Has(dataDict, "ArmUnitList"))
		{
			return;
		}

		// The whole unit list is replaced, then listeners are told the counts changed.
		territoryData.ClearArmUnitList();
		TerritoryDataSerializer.JsonDeserializeArmUnitData(dataDict, territoryData);
		CallBack(territoryData.ArmUnitCountUpdatedCallBack);
	}

	public void ExtractArmUnitInjuredData(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null || !Has(dataDict, "ArmUnitInjuredList"))
		{
			return;
		}

		territoryData.ClearArmUnitInjuredData();
		TerritoryDataSerializer.JsonDeserializeArmUnitInjuredData(dataDict, territoryData);
		CallBack(territoryData.ArmUnitCountUpdatedCallBack);
	}

	public void ExtractTerritoryTotaArmUnitList(Dictionary<string, object> dataDict)
	{
		if (CurrTerritory != null && Has(dataDict, "TotalArmUnitList"))
		{
			// Unlike the other lists, no clear runs before this deserialize.
			TerritoryDataSerializer.JsonDeserializeTotalArmUnitData(dataDict, CurrTerritory);
		}
	}

	/// <summary>
	/// Takes the deleted units off the territory's units or off its injured units.
	/// </summary>
	public void SetDeleteArmUnit(GLEnum.ArmUnitDeleteType deleteType, int unitType, long unitCount)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null)
		{
			return;
		}

		if (deleteType == GLEnum.ArmUnitDeleteType.InjuredUnit)
		{
			// The count is subtracted by adding its negative: 5 deleted units become
			// AddArmUnitCount(type, -5).
			territoryData.AddArmUnitInjuredCount(unitType, -unitCount);
		}
		else
		{
			territoryData.AddArmUnitCount(unitType, -unitCount);
		}
		CallBack(territoryData.ArmUnitCountUpdatedCallBack);
	}
	#endregion

	#region heroes
	public void ExtractTerritoryHeroList(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null || !Has(dataDict, "HeroList"))
		{
			return;
		}

		// The whole hero list is replaced, then HeroDataUpdatedCallBack fires.
		territoryData.ClearHeroData();
		TerritoryDataSerializer.JsonDeserializeTerritoryHeroData(dataDict, territoryData);
		CallBack(territoryData.HeroDataUpdatedCallBack);
	}

	public void ExtractDispatchHeroList(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null || !Has(dataDict, "HeroDispatchList"))
		{
			return;
		}

		territoryData.ClearDispatchData();
		TerritoryDataSerializer.JsonDeserializeDispatchHeroData(dataDict, territoryData);
		CallBack(territoryData.DispatchDataUpdatedCallBack);
	}

	public void ExtractHeroHealingDataList(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null || !Has(dataDict, "HeroHealingList"))
		{
			return;
		}

		territoryData.ClearHeroHealingData();
		TerritoryDataSerializer.JsonDeserializeHeroHealingData(dataDict, territoryData);
		CallBack(territoryData.HeroHealingDataUpdatedCallBack);
	}

	/// <summary>
	/// The hired hero becomes the territory's lord and sits on its castle (or shrine).
	/// </summary>
	public void HireLordHero(long heroHiredID, Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		// Any HireLordResCode other than 0 leaves the territory unchanged.
		if (territoryData == null || JsonUtil.GetIntValue(dataDict, "HireLordResCode") != 0)
		{
			return;
		}

		if (Has(dataDict, "LordHeroUpdateTime"))
		{
			territoryData.LordHeroUpdateTime = ParseTime(dataDict, "LordHeroUpdateTime");
		}
		// The lord's land is set with the reply's DeployTime before the lord ID is stored.
		territoryData.SetLordLandData(heroHiredID, ParseTime(dataDict, "DeployTime"));
		territoryData.LordHeroHiredID = heroHiredID;
	}

	/// <summary>
	/// A hero hired at the temple joins the territory with its basic skills.
	/// </summary>
	public void HireTerritoryHero(int heroID, Dictionary<string, object> dataDict)
	{
		// Only heroID is used; the reply's contents are not read.
		HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(heroID);
		if (CurrTerritory == null || heroUnitData == null)
		{
			return;
		}

		CurrTerritory.HireHero(heroUnitData, GLEnum.HeroSectionType.Temple);
	}

	/// <summary>
	/// The heroes the temple offers: "TempleHeroList" [{HeroID}].
	/// </summary>
	public void ExtractTempleHeroList(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null || !Has(dataDict, "TempleHeroList"))
		{
			return;
		}

		List<HeroUnitData> heroList = new List<HeroUnitData>();
		// IDs with no HeroUnitData are dropped, and the new list replaces the old one as a whole.
		foreach (Dictionary<string, object> dict in JsonUtil.GetListValue(dataDict, "TempleHeroList"))
		{
			HeroUnitData heroUnitData = DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dict, "HeroID"));
			if (heroUnitData != null)
			{
				heroList.Add(heroUnitData);
			}
		}
		territoryData.TempleHeroList = heroList;
	}

	/// <summary>
	/// One offered hero (by its hero ID) is swapped for the reply's "HeroID".
	/// </summary>
	public void ExtractTempleHero(long targetHeroID, Dictionary<string, object> dataDict)
	{
		// Nothing changes when the reply's HeroID has no HeroUnitData.
		HeroUnitData addHeroUnitData = DM.Inst.GetHeroUnitData(JsonUtil.GetIntValue(dataDict, "HeroID"));
		if (CurrTerritory == null || addHeroUnitData == null)
		{
			return;
		}

		// The target ID is cast from long to int to look up the hero to replace.
		CurrTerritory.SetTempleHeroData(DM.Inst.GetHeroUnitData((int)targetHeroID), addHeroUnitData);
	}

	public void ExtractTempleHeroUpdateCount(Dictionary<string, object> dataDict)
	{
		if (CurrTerritory != null && Has(dataDict, "TempleFreeUpdateCount"))
		{
			CurrTerritory.TempleFreeUpdateCount = JsonUtil.GetIntValue(dataDict, "TempleFreeUpdateCount");
		}
	}
	#endregion

	#region items
	/// <summary>
	/// Items in use, with the hidden and not yet seen shop items.
	/// </summary>
	public void ExtractItemUsingDataList(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null)
		{
			return;
		}

		// The hidden and unprocessed lists are each replaced only when their key is present. The
		// in-use list follows through ExtractItemUsingDataListOnly.
		if (Has(dataDict, "ItemHideList"))
		{
			territoryData.ClearHideItem();
			TerritoryDataSerializer.JsonDeserializeItemHideData(dataDict, territoryData);
		}
		if (Has(dataDict, "ItemUnprocessedList"))
		{
			territoryData.ClearUnprocItem();
			TerritoryDataSerializer.JsonDeserializeItemUnprocessData(dataDict, territoryData);
		}
		ExtractItemUsingDataListOnly(dataDict);
	}

	/// <summary>
	/// Items in use only.
	/// </summary>
	public void ExtractItemUsingDataListOnly(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null || !Has(dataDict, "ItemUsingList"))
		{
			return;
		}

		// The in-use list is replaced, then ItemUsingDataUpdatedCallBack fires.
		territoryData.ClearItemUsingData();
		TerritoryDataSerializer.JsonDeserializeItemUsingData(dataDict, territoryData);
		CallBack(territoryData.ItemUsingDataUpdatedCallBack);
	}

	public void ExtractHeroGainedItemDataList(Dictionary<string, object> dataDict)
	{
		if (CurrTerritory != null)
		{
			MergeGainedItemData(CurrTerritory, dataDict);
		}
	}

	/// <summary>
	/// The territory's item storage ("ItemStorageList"), with the gained data of new items.
	/// </summary>
	public void ExtractTerritoryStorageDataList(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null)
		{
			return;
		}

		// Gained items are merged even when the reply has no storage list.
		MergeGainedItemData(territoryData, dataDict);
		if (!Has(dataDict, "ItemStorageList"))
		{
			return;
		}

		territoryData.ClearItemStorageData();
		TerritoryDataSerializer.JsonDeserializeStorageItemData(dataDict, territoryData);
		// After the rebuild, each storage entry is linked to its gained data by ItemGainedID.
		foreach (ITerritoryHeroItemData itemData in territoryData.GetTerritoryStorageItemDataList())
		{
			itemData.ItemGainedData = territoryData.GetItemGainedData(itemData.ItemGainedID);
		}
	}

	/// <summary>
	/// Items received (gifts, rewards): gained data and storage.
	/// </summary>
	public void ExtractHeroItemDataList(Dictionary<string, object> dataDict)
	{
		// HeroItemDataUpdatedCallBack fires even when the reply had no storage list.
		ExtractTerritoryStorageDataList(dataDict);
		if (CurrTerritory != null)
		{
			CallBack(CurrTerritory.HeroItemDataUpdatedCallBack);
		}
	}

	/// <summary>
	/// The hero's equipped ("ItemList") and carried ("InvenList") items.
	/// </summary>
	public void ExtractUpdateHeroItemDataList(TerritoryHeroData heroData, Dictionary<string, object> dataDict)
	{
		// The equipped list's key decides; a reply with only InvenList is handled by
		// ExtractUpdateHeroInvenItemDataList.
		if (CurrTerritory == null || heroData == null || !Has(dataDict, "ItemList"))
		{
			return;
		}

		// Gained items are merged before the hero's items are deserialized and linked, so the
		// links find the new gained data.
		MergeGainedItemData(CurrTerritory, dataDict);
		TerritoryDataSerializer.JsonDeserializeTerritoryHeroItemData(dataDict, heroData);
		LinkHeroItemData(CurrTerritory, heroData);
	}

	/// <summary>
	/// The hero's carried items ("InvenList") only.
	/// </summary>
	public void ExtractUpdateHeroInvenItemDataList(TerritoryHeroData heroData, Dictionary<string, object> dataDict)
	{
		if (CurrTerritory == null || heroData == null || !Has(dataDict, "InvenList"))
		{
			return;
		}

		MergeGainedItemData(CurrTerritory, dataDict);
		TerritoryDataSerializer.JsonDeserializeTerritoryHeroInvenItemData(dataDict, heroData);
		LinkHeroItemData(CurrTerritory, heroData);
	}
	#endregion

	#region trade, tax, promotion
	public void ExtractNeighborTradeDataList(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null || !Has(dataDict, "TradeList"))
		{
			return;
		}

		// The trade list is replaced, then NeighborTradeDataUpdatedCallBack fires.
		territoryData.ClearNeighborTradeData();
		TerritoryDataSerializer.JsonDeserializeTradeData(dataDict, territoryData);
		CallBack(territoryData.NeighborTradeDataUpdatedCallBack);
	}

	/// <summary>
	/// Trade taxes of the neighbours: "TradeTaxList".
	/// </summary>
	public void ExtractNeighborTaxDataList(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null || !Has(dataDict, "TradeTaxList"))
		{
			return;
		}

		// The neighbour tax entries are rebuilt one by one; a subscriber such as the tax office
		// contents then resets its list.
		territoryData.ClearNeighborTaxKLandData();
		foreach (Dictionary<string, object> dict in JsonUtil.GetListValue(dataDict, "TradeTaxList"))
		{
			territoryData.AddNeighborTaxKLandData(KingdomDataSerializer.DoJsonDeserializeNeighborTaxKingdomLandData(dict));
		}
		CallBack(territoryData.NeighborTaxDataUpdatedCallBack);
	}

	/// <summary>
	/// One page of trade promotions ("TradePromotionList"); page 0 starts the list anew, later pages add to it.
	/// </summary>
	public void ExtractTradePromotionDataList(long pageIndex, Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null)
		{
			return;
		}

		// Later pages add to the list without clearing. For example, pages 0, 1 and 2 build one
		// list in order.
		if (pageIndex == 0)
		{
			territoryData.ClearTradePromoData();
		}
		foreach (Dictionary<string, object> dict in JsonUtil.GetListValue(dataDict, "TradePromotionList"))
		{
			territoryData.AddTradePromoData(KingdomDataSerializer.DoJsonDeserializeTradePromotionData(dict));
		}
	}

	/// <summary>
	/// "TradeStatusList".
	/// </summary>
	public void ExtractTradeStatusDataList(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null || !Has(dataDict, "TradeStatusList"))
		{
			return;
		}

		// The status list is replaced as a whole, with no callback.
		territoryData.ClearTradeStatusData();
		foreach (Dictionary<string, object> dict in JsonUtil.GetListValue(dataDict, "TradeStatusList"))
		{
			territoryData.AddTradeStatusData(KingdomDataSerializer.DoJsonDeserializeTradeStatusData(dict));
		}
	}

	/// <summary>
	/// The shrine's promotion (its kingdom message and how long it runs, with the occupation counts).
	/// </summary>
	public void ExtractPromotionData(Dictionary<string, object> dataDict)
	{
		TerritoryData territoryData = CurrTerritory;
		if (territoryData == null)
		{
			return;
		}

		TerritoryData.PromotionData promotionData = territoryData.ShrinePromotionData;
		// The shrine's promotion data gets the current manage data each time.
		promotionData.ManageInfoData = DM.Inst.ManageData;
		// Without PromotionStartTime the promotion is reset. The occupation counts below are read
		// either way.
		if (!Has(dataDict, "PromotionStartTime"))
		{
			promotionData.ResetPromoData();
		}
		else
		{
			promotionData.KingdomMessage = JsonUtil.GetStringValue(dataDict, "KingdomMessage");
			promotionData.PromotionStartTime = ParseTime(dataDict, "PromotionStartTime");
			promotionData.DurationTime = JsonUtil.GetLongValue(dataDict, "DurationTime");
		}
		promotionData.EmptyTerrCount = JsonUtil.GetIntValue(dataDict, "EmptyTerrCount");
		promotionData.OccupyTerrCount = JsonUtil.GetIntValue(dataDict, "OccupyTerrCount");
		promotionData.OccupyGarrisonCount = JsonUtil.GetIntValue(dataDict, "OccupyGarrisonCount");
		promotionData.OccupyUserCount = JsonUtil.GetIntValue(dataDict, "OccupyUserCount");
	}
	#endregion
}

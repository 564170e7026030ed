/*
 * Works out this territory's buff totals and manages its items. The effect methods add up
 * contributions from buildings, researched technology, hero skills, equipment and the
 * primary-territory bonus, each rounded to three decimals before it is added. The item methods
 * keep item records, storage records and a list of pending moves in shared dictionaries and a
 * list. Each equip, inventory or storage view starts from the pending moves and then adds the
 * stored records those moves do not override. The slot-finding, capacity and request-list methods
 * read those views, so calls to TransItemPosition change what all of them return until the pending
 * list is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class TerritoryData : IArmCorpsData
{
	#region 메서드 : 시설물효과
	/// <summary>
	/// Returns how many hero drill counts have built up since m_HeroDrillCountUpdatedTime, capped
	/// so the stored count does not pass the storage limit. For example, with a limit of 10, a
	/// stored 8 and 4 per day, one day gives 4, which would reach 12, so 2 is returned and
	/// HeroDrillCount is set to 10.
	/// </summary>
	private double GetHeroDrillCalcCount(System.DateTime calcTime)
	{
		double calcMaxCount = (float)HeroDrillStorageCount;
		// Already at or above the limit: nothing more can build up, so the stored value is written
		// back and zero is returned.
		if (m_HeroDrillCount >= calcMaxCount)
		{
			HeroDrillCount = m_HeroDrillCount;
			return 0;
		}

		// The per-day rate is spread evenly over the 86400 seconds of a day, so the gain grows in
		// a straight line with elapsed time.
		double countPerSecond = HeroDrillCountPerDay / 86400.0f;
		double passTimeSecond = (calcTime - m_HeroDrillCountUpdatedTime).TotalSeconds;
		// A calcTime earlier than the last update would give a negative gain, so elapsed time is
		// clamped to zero.
		if (passTimeSecond < 0.0f)
		{
			passTimeSecond = 0.0f;
		}

		double gainCount = countPerSecond * passTimeSecond;
		// Only the part that fits under the limit is returned, and the property is set to the
		// limit itself.
		if ((m_HeroDrillCount + gainCount) > calcMaxCount)
		{
			gainCount = calcMaxCount - m_HeroDrillCount;
			HeroDrillCount = calcMaxCount;
		}
		
		return gainCount;
	}

	/// <summary>
	/// Looks up the VIP tier from the user's VIP points and returns that tier's value for the
	/// effect. A missing user, tier or effect entry gives 0 instead of an exception.
	/// </summary>
	private double GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType effectType)
	{
		VIPInfoData vipInfoData = (UserInfoData == null) ? null : DM.Inst.GetVIPInfoDataByPoint(UserInfoData.VIPPoint);
		VIPInfoData.EffectData effectData = (vipInfoData == null) ? null : vipInfoData.GetEffectData(effectType);
		return (effectData == null) ? 0 : effectData.EffectValue;
	}

	/// <summary>
	/// Sums the effect from every built land's current building level, plus each researched
	/// technology times its level, plus the primary-territory bonus when this is the primary
	/// territory. Hero skills and equipment are not included.
	/// </summary>
	private double GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType effectType)
	{
		double resultValue = 0;
		// Every part is rounded to three decimals before it is added, so many small values cannot
		// add up tiny float errors. For example, 0.12345 becomes 0.123.
		int RoundCalcPoint = 3;

		foreach (LandData data in m_LandDataDict.Values)
		{
			// A land with no building, or a level that has no level data, adds nothing.
			BuildingData.LevelData buildingLevelData = (data.Building == null) ? null : data.Building.GetLevelData(data.BuildingLevel);
			if (buildingLevelData == null) continue;
			resultValue += System.Math.Round(buildingLevelData.GetEffectData(effectType), RoundCalcPoint);
		}
		foreach (int key in m_TechLevelDict.Keys)
		{
			int techLevel = m_TechLevelDict[key];
			TechnologyData techData = DM.Inst.GetTechData(key);
			if (techData == null) continue;
			// The technology's per-level value is rounded first and then multiplied by its level.
			// For example, 0.12345 at level 3 adds 0.123 × 3 = 0.369.
			resultValue += System.Math.Round(techData.GetEffectData(effectType), RoundCalcPoint) * techLevel;
		}
		if (IsPrimaryTerritory)
		{
			resultValue += System.Math.Round(ManageInfoData.GetPrimaryTerrEffectData(effectType), RoundCalcPoint);
		}

		return resultValue;
	}

	/// <summary>
	/// Works like GetBuffEffectValueBuildingTech, but also adds the buildings in m_TotalLandList to
	/// those in m_LandDataDict.
	/// </summary>
	private double GetBuffEffectValueAllBuildingTech(GLEnum.BuffEffectType effectType)
	{
		double resultValue = 0;
		int RoundCalcPoint = 3;

		foreach (LandData data in m_LandDataDict.Values)
		{
			BuildingData.LevelData buildingLevelData = (data.Building == null) ? null : data.Building.GetLevelData(data.BuildingLevel);
			if (buildingLevelData == null) continue;
			resultValue += System.Math.Round(buildingLevelData.GetEffectData(effectType), RoundCalcPoint);
		}
		foreach (TotalLandData data in m_TotalLandList)
		{
			BuildingData.LevelData buildingLevelData = (data.Building == null) ? null : data.Building.GetLevelData(data.BuildingLevel);
			if (buildingLevelData == null) continue;
			resultValue += System.Math.Round(buildingLevelData.GetEffectData(effectType), RoundCalcPoint);
		}

		foreach (int key in m_TechLevelDict.Keys)
		{
			int techLevel = m_TechLevelDict[key];
			TechnologyData techData = DM.Inst.GetTechData(key);
			if (techData == null) continue;
			resultValue += System.Math.Round(techData.GetEffectData(effectType), RoundCalcPoint) * techLevel;
		}
		if (IsPrimaryTerritory)
		{
			resultValue += System.Math.Round(ManageInfoData.GetPrimaryTerrEffectData(effectType), RoundCalcPoint);
		}

		return resultValue;
	}

	/// <summary>
	/// Sums technology effects only for technologies whose effectee data includes the given unit
	/// type, each rounded and multiplied by its level.
	/// </summary>
	private double GetUnitBuffEffectValueTech(GLEnum.BuffEffectType effectType, int unitType)
	{
		double resultValue = 0;
		int RoundCalcPoint = 3;

		foreach (int key in m_TechLevelDict.Keys)
		{
			int techLevel = m_TechLevelDict[key];
			TechnologyData techData = DM.Inst.GetTechData(key);
			if (techData.HasEffecteeData(unitType))
			{
				resultValue += System.Math.Round(techData.GetEffectData(effectType), RoundCalcPoint) * techLevel;
			}
		}
		return resultValue;
	}
	/// <summary>
	/// Adds only the learned skills of type PManagerialAbilityUp from the given hero that carry
	/// this effect. A null hero gives 0.
	/// </summary>
	private double GetBuffEffectValueLord(GLEnum.BuffEffectType effectType, TerritoryHeroData heroData)
	{
		double resultValue = 0;
		int RoundCalcPoint = 3;

		if (heroData != null)
		{
			// The true argument selects which learned-skill list is used. Every skill entry
			// without skill data or of another type is skipped.
			foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in heroData.GetLearnedSkillPropertyDataList(true))
			{
				HeroSkillData heroSkillData = learnedSkillData.HeroSkillData;
				if (heroSkillData == null || heroSkillData.SkillType != GLEnum.HeroSkillType.PManagerialAbilityUp)
				{
					continue;
				}

				HeroSkillData.BuffEffectData buffEffecxtData = heroSkillData.GetBuffEffectData(effectType);
				if (buffEffecxtData != null)
				{
					resultValue += System.Math.Round(buffEffecxtData.BuffEffectValue, RoundCalcPoint);
				}
			}
		}
		return resultValue;
	}

	/// <summary>
	/// Combines buildings, technology levels, the given hero's PManagerialAbilityUp skills and the
	/// primary-territory bonus into one total. The one-argument overload passes the lord hero, and
	/// GetMaxStoageCount reads its storage bonus through that overload.
	/// </summary>
	private double GetBuffEffectValue(GLEnum.BuffEffectType effectType, TerritoryHeroData heroData)
	{
		double resultValue = 0;
		int RoundCalcPoint = 3;

		foreach (LandData data in m_LandDataDict.Values)
		{
			BuildingData.LevelData buildingLevelData = (data.Building == null) ? null : data.Building.GetLevelData(data.BuildingLevel);
			if (buildingLevelData == null) continue;
			resultValue += System.Math.Round(buildingLevelData.GetEffectData(effectType), RoundCalcPoint);
		}
		foreach (int key in m_TechLevelDict.Keys)
		{
			int techLevel = m_TechLevelDict[key];
			TechnologyData techData = DM.Inst.GetTechData(key);
			if (techData == null) continue;
			resultValue += System.Math.Round(techData.GetEffectData(effectType), RoundCalcPoint) * techLevel;
		}

		if (heroData != null)
		{
			foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in heroData.GetLearnedSkillPropertyDataList(true))
			{
				HeroSkillData heroSkillData = learnedSkillData.HeroSkillData;
				if (heroSkillData == null || heroSkillData.SkillType != GLEnum.HeroSkillType.PManagerialAbilityUp)
				{
					continue;
				}

				HeroSkillData.BuffEffectData buffEffecxtData = heroSkillData.GetBuffEffectData(effectType);
				if (buffEffecxtData != null)
				{
					resultValue += System.Math.Round(buffEffecxtData.BuffEffectValue, RoundCalcPoint);
				}
			}
		}

		if (IsPrimaryTerritory)
		{
			resultValue += System.Math.Round(ManageInfoData.GetPrimaryTerrEffectData(effectType), RoundCalcPoint);
		}

		return resultValue;
	}

	// 이벤트 스킬 사용중인 영웅 배치 건물 대상 건설 효과
	private double GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType effectType)
	{
		double resultValue = 0;
		int RoundCalcPoint = 3;

		TerritoryHeroData heroData = null;
		HeroSkillData heroSkillData = null;
		HeroSkillData.BuffEffectData buffEffecxtData = null;
		foreach (LandData landData in m_LandDataDict.Values)
		{
			// A HiredID of -1 means no hero is placed on this land.
			if (landData.Building == null || landData.HiredID == -1)
			{
				continue;
			}
			heroData = GetHeroData(landData.HiredID);
			if (heroData == null)
			{
				continue;
			}
			// The building's deploy value is added as returned, without the three-decimal rounding
			// used for skill values.
			resultValue += landData.Building.GetBuildDeployEffectValue(effectType, heroData);
			foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in heroData.GetLearnedSkillPropertyDataList(true))
			{
				heroSkillData = learnedSkillData.HeroSkillData;
				// A domestic-buff skill only counts on a land whose building type matches the
				// skill's DeployBuildingType, so one hero can add to one building type and not to
				// others.
				if (heroSkillData == null ||
					heroSkillData.SkillType != GLEnum.HeroSkillType.HeroBuildingDomesticBuff ||
					heroSkillData.DeployBuildingType != landData.Building.BuildingType)
				{
					continue;
				}
				buffEffecxtData = heroSkillData.GetBuffEffectData(effectType);
				if (buffEffecxtData != null)
				{
					resultValue += System.Math.Round(buffEffecxtData.BuffEffectValue, RoundCalcPoint);
				}
			}

		}

		return resultValue;
	}

	/// <summary>
	/// Returns the hero's equipment effect, passing false for the flag. GetLordItemBuffEffectValue
	/// passes true for the same call. A null hero gives 0.
	/// </summary>
	private double GetItemBuffEffectValue(GLEnum.BuffEffectType effectType, TerritoryHeroData heroData)
	{
		if (heroData == null)
		{
			return 0;
		}
		return heroData.GetEquipEffectValue(effectType, false);
	}

	private double GetLordItemBuffEffectValue(GLEnum.BuffEffectType effectType, TerritoryHeroData heroData)
	{
		if (heroData == null)
		{
			return 0;
		}
		return heroData.GetEquipEffectValue(effectType, true);
	}

	// 주코어 효과를 가져온다
	private double GetLordItemBuffEffectValue(GLEnum.BuffEffectType effectType)
	{
		// Uses the lord hero from GetLordHero directly, with no null check of its own.
		TerritoryHeroData heroData = GetLordHero();
		return heroData.GetEquipEffectValue(effectType, true);
	}

	/// <summary>
	/// Overload that uses the lord hero as the skill source for the full building, technology and
	/// skill total.
	/// </summary>
	private double GetBuffEffectValue(GLEnum.BuffEffectType effectType)
	{
		TerritoryHeroData heroData = GetLordHero();
		return GetBuffEffectValue(effectType, heroData);
	}

	/// <summary>
	/// Turns a commander hire ID into hero data. -1 means no commander, which leaves only the
	/// technology part of the unit buff.
	/// </summary>
	private double GetBuffUnitValue(GLEnum.BuffEffectType effectType, int unitType, long commanderHiredID)
	{
		TerritoryHeroData commanderHero = null;
		if (commanderHiredID != -1)
		{
			commanderHero = GetHeroData(commanderHiredID);
		}
		return GetBuffUnitValue(effectType, unitType, commanderHero);
	}

	/// <summary>
	/// Unit buff total: technologies that apply to this unit type, plus the commander's
	/// HeroCommanderBuff skills that apply to this unit type, plus the commander's equipment value
	/// for the unit type.
	/// </summary>
	private double GetBuffUnitValue(GLEnum.BuffEffectType effectType, int unitType, TerritoryHeroData commanderHero)
	{
		double resultValue = 0;
		int RoundCalcPoint = 3;

		// 현재 연구중인 기술에 대한 효과값
		foreach (int key in m_TechLevelDict.Keys)
		{
			int techLevel = m_TechLevelDict[key];
			TechnologyData techData = DM.Inst.GetTechData(key);
			if (techData.HasEffecteeData(unitType))
			{
				resultValue += System.Math.Round(techData.GetEffectData(effectType), RoundCalcPoint) * techLevel;
			}
		}

		// 사령관 효과
		if (commanderHero != null)
		{
			// 스킬
			foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in commanderHero.GetLearnedSkillPropertyDataList(true))
			{
				HeroSkillData heroSkillData = learnedSkillData.HeroSkillData;
				if (heroSkillData == null || heroSkillData.SkillType != GLEnum.HeroSkillType.HeroCommanderBuff)
				{
					continue;
				}

				HeroSkillData.BuffEffectData buffEffecxtData = heroSkillData.GetBuffEffectData(effectType);
				// A commander skill counts only if it has this effect and its effectee data
				// includes the unit type. Having just one of the two is not enough.
				if (buffEffecxtData != null && heroSkillData.HasEffecteeData(unitType))
				{
					resultValue += System.Math.Round(buffEffecxtData.BuffEffectValue, RoundCalcPoint);
				}
			}

			// 아이템
			resultValue += commanderHero.GetEquipUnitEffectValue(effectType, unitType);
		}

		return resultValue;
	}

	/// <summary>
	/// Sums the hero's HeroOwnPassive skills for this effect, then adds its equipment value. The
	/// hero's current territory decides whether lord equipment rules apply.
	/// </summary>
	private double GetBuffHeroOwnValue(GLEnum.BuffEffectType effectType, TerritoryHeroData heroData)
	{
		double resultValue = 0;
		int RoundCalcPoint = 3;

		// 스킬
		foreach (TerritoryHeroData.LearnedSkillData learnedSkillData in heroData.GetLearnedSkillPropertyDataList(true))
		{
			HeroSkillData heroSkillData = learnedSkillData.HeroSkillData;
			if (heroSkillData == null ||
				heroSkillData.SkillType != GLEnum.HeroSkillType.HeroOwnPassive)
			{
				continue;
			}

			HeroSkillData.BuffEffectData buffEffecxtData = heroSkillData.GetBuffEffectData(effectType);
			if (buffEffecxtData != null)
			{
				resultValue += System.Math.Round(buffEffecxtData.BuffEffectValue, RoundCalcPoint);
			}
		}

		// 아이템
		resultValue += heroData.GetEquipEffectValue(effectType, heroData.CurrTerritory.IsLordHero(heroData));

		return resultValue;
	}

	#endregion

	#region 아이템 관련
	// 보유 아이템 리스트 내 획득 아이템 저장 및 불러오기
	public void ClearItemGainedData()
	{
		// Empties the item records that every item view, icon list and slot lookup below depends
		// on. Views built after this have no items until records are added again.
		m_ItemGainedDataDict.Clear();
	}

	/// <summary>
	/// A duplicate ItemGainedID is rejected with a warning, and the first record is kept.
	/// </summary>
	public void AddItemGainedData(ItemGainedData itemGainedData)
	{
		if (m_ItemGainedDataDict.ContainsKey(itemGainedData.ItemGainedID))
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddItemGainedData(" + itemGainedData.ItemGainedID + ") key has already existed!");
			return;
		}

		m_ItemGainedDataDict.Add(itemGainedData.ItemGainedID, itemGainedData);
	}

	/// <summary>
	/// Returns null when the ID is unknown.
	/// </summary>
	public ItemGainedData GetItemGainedData(long gainID)
	{
		ItemGainedData itemGainedData = null;
		m_ItemGainedDataDict.TryGetValue(gainID, out itemGainedData);
		return itemGainedData;
	}

	public void RemoveItemGainedData(long gainedID)
	{
		if (m_ItemGainedDataDict.ContainsKey(gainedID))
		{
			m_ItemGainedDataDict.Remove(gainedID);
		}
	}
	// 아이템 창고 저장 및 불러오기
	public void ClearItemStorageData()
	{
		m_ItemStorageDataDict.Clear();
	}

	/// <summary>
	/// Storage records are keyed by storage ID, so this scans them for the item ID. If several
	/// match, the last one found is removed, and only a non-negative storage key is removed.
	/// </summary>
	public void RemoveItemStorageData(long gainedID)
	{
		ItemStorageData tempStorageItemData = null;
		long removeStorageId = -1;
		foreach (long ID in m_ItemStorageDataDict.Keys)
		{
			tempStorageItemData = m_ItemStorageDataDict[ID];
			if (tempStorageItemData.ItemGainedID == gainedID)
			{
				removeStorageId = ID;
			}
		}
		if (removeStorageId >= 0)
		{
			m_ItemStorageDataDict.Remove(removeStorageId);
		}
	}

	/// <summary>
	/// Keyed by the storage record's own ID, not by ItemGainedID. A duplicate key is rejected with
	/// a warning.
	/// </summary>
	public void AddItemStorageData(ItemStorageData itemStorageData)
	{
		if (m_ItemStorageDataDict.ContainsKey(itemStorageData.ID))
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddItemStorageData(" + itemStorageData.ID + ") key has already existed!");
			return;
		}

		m_ItemStorageDataDict.Add(itemStorageData.ID, itemStorageData);
	}

	/// <summary>
	/// True when at least one storage record exists. IsExistItemStorage instead checks whether
	/// storage capacity is above zero.
	/// </summary>
	public bool HaveStorageItem
	{
		get { return m_ItemStorageDataDict.Count > 0; }
	}

	/// <summary>
	/// Builds the hero's equip slots as they will look after pending moves, keyed by slot. Pending
	/// moves into equip slots come first, at their target slot. The stored equipped items are then
	/// added, except those a pending move takes out of or moves within the equip slots. Item
	/// objects are changed in place: CurSlotID and ItemGainedData are set on them.
	/// </summary>
	public Dictionary<int, ITerritoryHeroItemData> GetHeroEquipItemDataDict(TerritoryHeroData heroData)
	{
		Dictionary<int, ITerritoryHeroItemData> dataDict = new Dictionary<int, ITerritoryHeroItemData>();

		//트랜스타입을 우선한다
		List<long> transGainedIDDataList = new List<long>();
		ITerritoryHeroItemData itemData = null;
		ItemGainedData itemGainedData = null;
		foreach (HeroTransItemData transData in m_HeroTransItemDataList)
		{
			itemData = null;
			// A move into the equip slots: find the item in its source store, and place it at the
			// target slot.
			if (transData.TargetStoreType == (int)GLEnum.ItemStoreType.Equiped)
			{
				switch ((GLEnum.ItemStoreType)transData.TransStoreType)
				{
					case GLEnum.ItemStoreType.Equiped: // 장착 아이템
						itemData = heroData.GetEquipItemData(transData.ItemGainedID);
						// An equip-to-equip move also hides the item's stored record, so it
						// appears only at its new slot and not twice.
						transGainedIDDataList.Add(transData.ItemGainedID);
						break;
					case GLEnum.ItemStoreType.Inventory: // 인벤 아이템
						itemData = heroData.GetInvenItemData(transData.ItemGainedID);
						break;
					case GLEnum.ItemStoreType.Storage: // 창고 아이템
						itemData = GetTerritoryStorageItemData(transData.ItemGainedID);
						break;
				}

				m_ItemGainedDataDict.TryGetValue(transData.ItemGainedID, out itemGainedData);
				// A move is shown only if the item object can be found in its source store and has
				// a gained-item record.
				if (itemData != null && itemGainedData != null)
				{
					itemData.CurSlotID = transData.TargetSlotID;
					itemData.ItemGainedData = itemGainedData;

					dataDict.Add(itemData.CurSlotID, itemData);
				}
			}
			else
			{
				//장착 아이템이 빠져나가는 것이라면
				if (transData.TransStoreType == (int)GLEnum.ItemStoreType.Equiped)
				{
					transGainedIDDataList.Add(transData.ItemGainedID);
				}
			}
		}

		//각 아이템 리스트로 따로 추가
		foreach (TerritoryHeroData.ItemData data in heroData.GetEquipItemDataList())
		{
			if (true == transGainedIDDataList.Contains(data.ItemGainedID))
			{
				continue;
			}

			m_ItemGainedDataDict.TryGetValue(data.ItemGainedID, out itemGainedData);
			// A stored equipped item with no gained-item record is left out.
			if (itemGainedData != null)
			{
				data.ItemGainedData = itemGainedData;
				data.CurSlotID = data.SlotID;

				// If a pending move or another stored item already fills this slot, the stored
				// item is left out and a warning is logged.
				if (false == dataDict.ContainsKey(data.CurSlotID)) // 계속해서 들어오면 0에 겹치니까 임시로 부순다
				{
					dataDict.Add(data.CurSlotID, data);
				}
				else
				{
					GL.Inst.DebugLogWarning("TerritoryData::GetHeroEquipItemDataDict:: Equiped Item is Wrong Slot");
				}
			}
		}

		return dataDict;
	}

	/// <summary>
	/// Builds the hero's inventory as it will look after pending moves, in the same way as the
	/// equip view. The result is a list sorted by TerritoryHeroSort rather than a slot dictionary,
	/// and slot clashes are not checked.
	/// </summary>
	public List<ITerritoryHeroItemData> GetHeroInventoryItemDataList(TerritoryHeroData heroData)
	{
		List<ITerritoryHeroItemData> dataList = new List<ITerritoryHeroItemData>();

		//트랜스타입을 우선한다
		List<long> transGainedIDDataList = new List<long>();
		ITerritoryHeroItemData itemData = null;
		ItemGainedData itemGainedData = null;
		foreach (HeroTransItemData transData in m_HeroTransItemDataList)
		{
			itemData = null;
			if (transData.TargetStoreType == (int)GLEnum.ItemStoreType.Inventory)
			{
				switch ((GLEnum.ItemStoreType)transData.TransStoreType)
				{
					case GLEnum.ItemStoreType.Equiped: // 장착 아이템
						itemData = heroData.GetEquipItemData(transData.ItemGainedID);
						break;
					case GLEnum.ItemStoreType.Inventory: // 인벤 아이템
						itemData = heroData.GetInvenItemData(transData.ItemGainedID);
						// An inventory-to-inventory move hides the item's stored inventory record,
						// so it is listed only once, at its target slot.
						transGainedIDDataList.Add(transData.ItemGainedID);
						break;
					case GLEnum.ItemStoreType.Storage: // 창고 아이템
						itemData = GetTerritoryStorageItemData(transData.ItemGainedID);
						break;
				}
				m_ItemGainedDataDict.TryGetValue(transData.ItemGainedID, out itemGainedData);
				if (itemData != null && itemGainedData != null)
				{
					itemData.CurSlotID = transData.TargetSlotID;
					itemData.ItemGainedData = itemGainedData;

					dataList.Add(itemData);
				}
			}
			else
			{
				//인벤 아이템이 빠져나가는 것이라면
				if (transData.TransStoreType == (int)GLEnum.ItemStoreType.Inventory)
				{
					transGainedIDDataList.Add(transData.ItemGainedID);
				}
			}
		}

		//각 아이템 리스트로 따로 추가
		foreach (TerritoryHeroData.InvenData data in heroData.GetInvenItemDataList())
		{
			if (true == transGainedIDDataList.Contains(data.ItemGainedID))
			{
				continue;
			}

			m_ItemGainedDataDict.TryGetValue(data.ItemGainedID, out itemGainedData);
			if (itemGainedData != null)
			{
				data.ItemGainedData = itemGainedData;
				data.CurSlotID = data.SlotID;
				dataList.Add(data);
			}
		}

		TerritoryHeroSort comparer = new TerritoryHeroSort();
		dataList.Sort(comparer);

		return dataList;
	}

	// 주둔지 창고
	public List<ITerritoryHeroItemData> GetTerritoryStorageItemDataList(TerritoryHeroData heroData = null)
	{
		List<ITerritoryHeroItemData> dataList = new List<ITerritoryHeroItemData>();
		ItemGainedData itemGainedData = null;

		//트랜스타입을 우선한다
		List<long> transGainedIDDataList = new List<long>();
		if (heroData != null)
		{
			ITerritoryHeroItemData itemData = null;
			foreach (HeroTransItemData transData in m_HeroTransItemDataList)
			{
				itemData = null;
				if (transData.TargetStoreType == (int)GLEnum.ItemStoreType.Storage)
				{
					switch ((GLEnum.ItemStoreType)transData.TransStoreType)
					{
						case GLEnum.ItemStoreType.Equiped: // 장착 아이템
							itemData = heroData.GetEquipItemData(transData.ItemGainedID);
							break;
						case GLEnum.ItemStoreType.Inventory: // 인벤 아이템
							itemData = heroData.GetInvenItemData(transData.ItemGainedID);
							break;
						case GLEnum.ItemStoreType.Storage: // 창고 아이템
							itemData = GetTerritoryStorageItemData(transData.ItemGainedID);
							// A storage-to-storage move hides the stored record, so the item
							// appears only at its target slot.
							transGainedIDDataList.Add(transData.ItemGainedID);
							break;
					}

					m_ItemGainedDataDict.TryGetValue(transData.ItemGainedID, out itemGainedData);
					if (itemData != null && itemGainedData != null)
					{
						itemData.CurSlotID = transData.TargetSlotID;
						itemData.ItemGainedData = itemGainedData;

						dataList.Add(itemData);
					}
				}
				else
				{
					//창고 아이템이 빠져나가는 것이라면
					if (transData.TransStoreType == (int)GLEnum.ItemStoreType.Storage)
					{
						transGainedIDDataList.Add(transData.ItemGainedID);
					}
				}
			}
		}
		//각 아이템 리스트로 따로 추가
		foreach (ItemStorageData data in m_ItemStorageDataDict.Values)
		{
			if (true == transGainedIDDataList.Contains(data.ItemGainedID))
			{
				continue;
			}

			m_ItemGainedDataDict.TryGetValue(data.ItemGainedID, out itemGainedData);
			if (itemGainedData != null)
			{
				data.ItemGainedData = itemGainedData;
				data.CurSlotID = data.SlotID;
				dataList.Add(data);
			}
		}

		TerritoryHeroSort comparer = new TerritoryHeroSort();
		dataList.Sort(comparer);

		return dataList;
	}

	/// <summary>
	/// Returns icon sprite names for the hero's equipped or inventory items as they will look after
	/// pending moves, in HeroItemData's default sort order. Any other store type gives an empty
	/// list.
	/// </summary>
	public List<string> GetItemIconSpriteList(TerritoryHeroData heroData, GLEnum.ItemStoreType storeType)
	{
		List<string> itemIconList = new List<string>();
		List<ITerritoryHeroItemData> itemDataList = new List<ITerritoryHeroItemData>();
		List<HeroItemData> heroItemDataList = new List<HeroItemData>();

		switch (storeType)
		{
		case GLEnum.ItemStoreType.Equiped:
			itemDataList = new List<ITerritoryHeroItemData>(GetHeroEquipItemDataDict(heroData).Values);
			break;
		case GLEnum.ItemStoreType.Inventory:
			itemDataList = GetHeroInventoryItemDataList(heroData);
			break;
		}

		ItemGainedData itemGainedData = null;
		foreach (ITerritoryHeroItemData itemData in itemDataList)
		{
			// Items whose gained-item record cannot be found add no icon.
			itemGainedData = GetItemGainedData(itemData.ItemGainedID);
			if (itemGainedData != null)
			{
				heroItemDataList.Add(itemGainedData.HeroItemData);
			}
		}

		heroItemDataList.Sort();

		foreach (HeroItemData heroItem in heroItemDataList)
		{
			itemIconList.Add(SNConst.GetItemIconSpriteName(heroItem.ItemCategory, heroItem.ItemType));
		}

		return itemIconList;
	}


	/// <summary>
	/// Scans storage records by item ID, not by storage key, and returns the first match or null.
	/// </summary>
	public ItemStorageData GetTerritoryStorageItemData(long gainedID)
	{
		foreach (ItemStorageData itemStorageData in m_ItemStorageDataDict.Values)
		{
			if (itemStorageData.ItemGainedID == gainedID)
			{
				return itemStorageData;
			}
		}
		return null;
	}

	/// <summary>
	/// Looks the item up in the given store as it is now, ignoring pending moves. A store type
	/// outside the three cases gives null.
	/// </summary>
	public ITerritoryHeroItemData GetCurrectHeroItemData(TerritoryHeroData heroData, GLEnum.ItemStoreType itemStoreType, long itemGainedID)
	{
		ITerritoryHeroItemData itemData = null;
		switch (itemStoreType)
		{
		case GLEnum.ItemStoreType.Equiped: // 장착 아이템
			itemData = heroData.GetEquipItemData(itemGainedID);
			break;
		case GLEnum.ItemStoreType.Inventory: // 인벤 아이템
			itemData = heroData.GetInvenItemData(itemGainedID);
			break;
		case GLEnum.ItemStoreType.Storage: // 창고 아이템
			itemData = GetTerritoryStorageItemData(itemGainedID);
			break;
		}
		return itemData;
	}

	/// <summary>
	/// The first pending move for this item decides its store type. An item with no pending move
	/// keeps its saved store type.
	/// </summary>
	public GLEnum.ItemStoreType GetCurrectHeroItemStoreType(ITerritoryHeroItemData itemData)
	{
		foreach (HeroTransItemData transData in m_HeroTransItemDataList)
		{
			if (transData.ItemGainedID == itemData.ItemGainedID)
			{
				return (GLEnum.ItemStoreType)transData.TargetStoreType;
			}
		}
		return itemData.ItemStoreType;
	}

	/// <summary>
	/// Overload for callers that do not need to know whether the target already holds the same kind
	/// of item.
	/// </summary>
	public void CanSendToItem(GLEnum.ItemStoreType storeType, TerritoryHeroData heroData, ITerritoryHeroItemData itemData, out bool canSend, out int canMoveSlotID)
	{
		bool isExistItem = false;
		CanSendToItem(storeType, heroData, itemData, out canSend, out canMoveSlotID, out isExistItem);
	}

	/// <summary>
	/// 해당 항목에 아이템이 이동 가능한지를 판단한다
	/// </summary>
	/// <param name="storeType"></param>
	/// <param name="heroData"></param>
	/// <param name="itemData"></param>
	/// <param name="canSend"></param>
	/// <param name="canMoveSlotID"></param>
	public void CanSendToItem(GLEnum.ItemStoreType storeType, TerritoryHeroData heroData, ITerritoryHeroItemData itemData, out bool canSend, out int canMoveSlotID, out bool isExistItem)
	{
		// haveTargetItem and the slot found are matched by ItemID, the kind of item, not by
		// ItemGainedID, so any item of the same kind in the target store counts.
		List<ITerritoryHeroItemData> territoryItemList = null;
		ItemGainedData itemGainedData = null;

		//해당 지역 아이템 리스트를 가져오고
		bool haveTargetItem = false;
		int maxCount = 0;
		int emptySlotID = -1;

		itemGainedData = itemData.ItemGainedData;
		int itemID = itemGainedData.ItemID;
		switch (storeType)
		{
			// Capacity comes from the hero's inventory size or from GetMaxStoageCount. Any other
			// store type leaves a null list and a capacity of 0, so canSend ends up false.
			case GLEnum.ItemStoreType.Inventory:
				territoryItemList = GetHeroInventoryItemDataList(heroData);
				maxCount = heroData.GetMaxInventoryCount();
				break;
			case GLEnum.ItemStoreType.Storage:
				territoryItemList = GetTerritoryStorageItemDataList(heroData);
				maxCount = GetMaxStoageCount(false);
				break;
		}

		if (territoryItemList != null)
		{
			foreach (ITerritoryHeroItemData heroItemData in territoryItemList)
			{
				itemGainedData = heroItemData.ItemGainedData;
				if (itemGainedData != null)
				{
					if (itemGainedData.ItemID == itemID)
					{
						haveTargetItem = true;
						// When several items of the same kind are present, the slot of the last
						// one in the sorted list is the one used.
						emptySlotID = heroItemData.CurSlotID;
					}
				}
			}
		}

		//이동할 수 있는 갯수라면
		canSend = (((territoryItemList == null) ? 0 : territoryItemList.Count) - ((haveTargetItem == true) ? 1 : 0)) < maxCount;
		// Only when the move is allowed and no item of the same kind is there is a free slot
		// needed.
		if (canSend == true && haveTargetItem == false) //해당 아이템이 없으니 빈칸을 찾는다
		{
			emptySlotID = GetEmptySlotID(heroData, storeType);
		}

		canMoveSlotID = emptySlotID;

		isExistItem = haveTargetItem;
	}

	// 아이템 이동에 필요한 항목들
	public bool CheckItemMoveToStorage(TerritoryHeroData heroData)
	{
		return GetTerritoryStorageItemDataList(heroData).Count < GetMaxStoageCount(false);
	}

	/// <summary>
	/// Storage capacity is the floor of the PlusTerritoryItemStorageCount buff total, so 3.7 gives
	/// 3. Passing maxCheck adds one more slot.
	/// </summary>
	public int GetMaxStoageCount(bool maxCheck = false)
	{
		int maxStorageCount = 0;
		maxStorageCount += (int)System.Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusTerritoryItemStorageCount));
		if (maxCheck)
		{
			maxStorageCount++;
		}
		return maxStorageCount;
	}

	/// <summary>
	/// True when this territory has any storage capacity at all, whether or not items are stored.
	/// </summary>
	public bool IsExistItemStorage()
	{
		return GetMaxStoageCount(false) > 0;
	}

	/// <summary>
	/// 장착 가능한 슬롯 ID를 가져온다. 장착 가능한 곳이 없다면 -1
	/// </summary>
	/// <param name="heroData">장착할 영웅</param>
	/// <param name="targetItemData">장착할 아이템</param>
	/// <returns>슬롯ID</returns>
	public int GetEquipableSlotID(TerritoryHeroData heroData, ITerritoryHeroItemData targetItemData)
	{
		// Checks slots in the order EquipSlotList returns them, against the equip view with
		// pending moves applied. The first free slot that the hero can fill with this item's type
		// is returned.
		if (heroData == null)
		{
			return -1;
		}

		List<int> equipSlotList = heroData.EquipSlotList();
		Dictionary<int, ITerritoryHeroItemData> dataDict = GetHeroEquipItemDataDict(heroData);

		//장착 슬롯 진행
		int itemSlotID = 0;
		for(int i = 0; i < equipSlotList.Count; ++i )
		{
			itemSlotID = equipSlotList[i];
			if (dataDict.ContainsKey(itemSlotID) == false &&
				heroData.CanEquipItem(itemSlotID, targetItemData.ItemGainedData.HeroItemData.ItemType))
			{
				return itemSlotID;
			}
		}

		return -1; //장착 가능한 곳을 못 찾았다
	}

	/// <summary>
	/// Returns the lowest slot number from 0 to capacity minus 1 that no item in the target view,
	/// with pending moves applied, uses. For example, with used slots {0, 1, 3} and capacity 5, it
	/// returns 2.
	/// </summary>
	public int GetEmptySlotID(TerritoryHeroData heroData, GLEnum.ItemStoreType targetStoreType)
	{
		List<ITerritoryHeroItemData> currentItemList = null;
		int maxSlot = 0;
		switch (targetStoreType)
		{
			case GLEnum.ItemStoreType.Inventory:
				currentItemList = GetHeroInventoryItemDataList(heroData);
				maxSlot = heroData.GetMaxInventoryCount();
				break;
			case GLEnum.ItemStoreType.Storage:
				currentItemList = GetTerritoryStorageItemDataList(heroData);
				maxSlot = GetMaxStoageCount(false);
				break;
		}

		//만약 슬롯이 가득 차있다면 비어있는 위치가 없으니 -1을 반환
		ITerritoryHeroItemData compareData = null;
		HashSet<int> currentSlotID = new HashSet<int>();
		// A view exactly at capacity has no free slot, so -1 is returned without building the slot
		// set.
		if (currentItemList.Count == maxSlot)
		{
			return -1;
		}

		//보유 슬롯을 순회 하며 채워지지 않은 슬롯이 있는지를 찾는다
		for (int i = 0, count = currentItemList.Count; i < count; ++i)
		{
			compareData = currentItemList[i];
			currentSlotID.Add(compareData.CurSlotID);
		}

		for (int i = 0, count = maxSlot; i < count; ++i)
		{
			if (false == currentSlotID.Contains(i))
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// 아이템 이동시 현재 아이템의 위치에서 가능할 시 그 위치를 반환, 불가능하다면 빈 슬롯을 찾아서 반환
	/// </summary>
	/// <param name="targetItem"></param>
	/// <param name="targetStoreType"></param>
	/// <returns></returns>
	public int FindMoveSlotID(TerritoryHeroData heroData, ITerritoryHeroItemData targetItem, GLEnum.ItemStoreType targetStoreType)
	{
		List<ITerritoryHeroItemData> currentItemList = null;
		int maxSlot = 0;
		switch (targetStoreType)
		{
			case GLEnum.ItemStoreType.Inventory:
				currentItemList = GetHeroInventoryItemDataList(heroData);
				maxSlot = heroData.GetMaxInventoryCount();
				break;
			case GLEnum.ItemStoreType.Storage:
				currentItemList = GetTerritoryStorageItemDataList(heroData);
				maxSlot = GetMaxStoageCount(false);
				break;
		}

		ITerritoryHeroItemData compareData = null;
		HashSet<int> currentSlotID = new HashSet<int>();
		for (int i = 0, count = currentItemList.Count; i < count; ++i)
		{
			compareData = currentItemList[i];
			if (targetItem.ItemGainedID == compareData.ItemGainedID)
			{
				return compareData.CurSlotID;
			}

			currentSlotID.Add(compareData.CurSlotID);
		}

		//만약 슬롯이 가득 차있다면 비어있는 위치가 없으니 -1을 반환
		if (currentItemList.Count == maxSlot)
		{
			return -1;
		}

		//보유 슬롯을 순회 하며 채워지지 않은 슬롯이 있는지를 찾는다
		for (int i = 0, count = maxSlot; i < count; ++i)
		{
			if (false == currentSlotID.Contains(i))
			{
				return i;
			}
		}
		return -1;
	}

	public void TransItemPosition(ITerritoryHeroItemData itemData, GLEnum.ItemStoreType targetStoreType, int itemCnt, int slotID)
	{
		// 전송 목록에 있는 아이템인지 검사
		HeroTransItemData transData = null;
		// Only the first pending move for this item is taken, so the new request replaces it
		// rather than being chained after it.
		foreach (HeroTransItemData iterator in m_HeroTransItemDataList)
		{
			if (iterator.ItemGainedID == itemData.ItemGainedID)
			{
				transData = iterator;
				break;
			}
		}

		// Removing the old move puts the item's current store type back to its saved location.
		if (transData != null) // 전송 목록에서 제거
		{
			m_HeroTransItemDataList.Remove(transData);
			itemData.CurItemStoreType = itemData.ItemStoreType;
		}

		//현재 정보와 바뀌는 정보가 다를 경우만 Add한다.
		HeroTransItemData removeData = null;
		// Moving an item back to its saved store and slot needs no pending entry, so nothing is
		// added. This is how a move gets cancelled.
		if (itemData.ItemStoreType == targetStoreType &&
			itemData.SlotID == slotID)
		{
			// Removes one more pending entry for this item, if one still remains after the first
			// removal.
			foreach (HeroTransItemData iterator in m_HeroTransItemDataList)
			{
				if (iterator.ItemGainedID == itemData.ItemGainedID)
				{
					removeData = iterator;
					break;
				}
			}
			
			if (removeData != null)
			{
				m_HeroTransItemDataList.Remove(removeData);
				itemData.CurItemStoreType = itemData.ItemStoreType;
			}
		}
		else
		{
			// The new move always records the item's saved location as its source, not any earlier
			// pending target, so the list holds at most one step from saved state to target.
			transData = new HeroTransItemData();
			transData.TransStoreType = (int)itemData.ItemStoreType;
			transData.TransSlotID = itemData.SlotID;
			transData.ItemGainedID = itemData.ItemGainedID;
			transData.TargetStoreType = (int)targetStoreType;
			transData.TargetSlotID = slotID;
			transData.ItemCount = itemCnt;
			m_HeroTransItemDataList.Add(transData); // 트랜스 데이터 추가

			itemData.CurItemStoreType = targetStoreType;
		}

		// The list is kept sorted by HeroTransItemData's own order. GetCurrectHeroItemStoreType
		// and the views read the first matching entry, so this order matters.
		m_HeroTransItemDataList.Sort();
	}

	public void ClearHeroTransItemDataList()
	{
		m_HeroTransItemDataList.Clear();
	}

	/// <summary>
	/// Removes the last pending move found for this item ID. An ID with no pending move does
	/// nothing.
	/// </summary>
	public void RemoveHeroTransItemData(long gainedID)
	{
		HeroTransItemData removeData = null;
		foreach (HeroTransItemData HeroTransItemData in m_HeroTransItemDataList)
		{
			if (HeroTransItemData.ItemGainedID == gainedID)
			{
				removeData = HeroTransItemData;
			}
		}
		if (removeData != null)
		{
			m_HeroTransItemDataList.Remove(removeData);
		}
	}

	// "아이템정보-요청" 정보 리스트 가져오기
	public List<HeroTransItemInfoData> GetStorageItemInfoList(TerritoryHeroData heroData)
	{
		Dictionary<long, HeroTransItemInfoData> infoDict = new Dictionary<long, HeroTransItemInfoData>();
		List<long> transItemStoageDataList = new List<long>();

		//전송목록이 진행중인 상태라면
		Dictionary<long, int> removeTransDict = new Dictionary<long, int>();
		foreach (HeroTransItemData HeroTransItemData in m_HeroTransItemDataList)
		{
			if (HeroTransItemData.TargetStoreType == (int)GLEnum.ItemStoreType.Storage)
			{
				switch ((GLEnum.ItemStoreType)HeroTransItemData.TransStoreType)
				{
					case GLEnum.ItemStoreType.Equiped: // 장착 아이템
						infoDict.Add(HeroTransItemData.ItemGainedID, new HeroTransItemInfoData(HeroTransItemData.ItemGainedID, HeroTransItemData.TargetSlotID, HeroTransItemData.ItemCount));
						break;
					case GLEnum.ItemStoreType.Inventory: // 인벤 아이템
						infoDict.Add(HeroTransItemData.ItemGainedID, new HeroTransItemInfoData(HeroTransItemData.ItemGainedID, HeroTransItemData.TargetSlotID, HeroTransItemData.ItemCount));
						break;
					case GLEnum.ItemStoreType.Storage: // 창고 아이템
						infoDict.Add(HeroTransItemData.ItemGainedID, new HeroTransItemInfoData(HeroTransItemData.ItemGainedID, HeroTransItemData.TargetSlotID, HeroTransItemData.ItemCount));
						transItemStoageDataList.Add(HeroTransItemData.ItemGainedID);
						break;
				}
			}
			else
			{
				//창고에 있는 아이템이 빠져나갔다면
				if (HeroTransItemData.TransStoreType == (int)GLEnum.ItemStoreType.Storage)
				{
					// Moves out of storage are saved by item ID with their count, so that count
					// can be taken off the matching stored item below.
					removeTransDict.Add(HeroTransItemData.ItemGainedID, HeroTransItemData.ItemCount);
				}
			}
		}

		long gainID = 0;
		foreach (ItemStorageData itemStorageData in m_ItemStorageDataDict.Values)
		{
			gainID = itemStorageData.ItemGainedID;

			//트랜스목록에 없는 데이터만 처리
			if (true == transItemStoageDataList.Contains(gainID))
			{
				continue;
			}

			//기존 정보라면
			if (infoDict.ContainsKey(gainID))
			{
				HeroTransItemInfoData itemInfoData = infoDict[gainID];
				itemInfoData.ItemCount += itemStorageData.ItemCount;
			}
			else
			{
				//신규라면
				infoDict.Add(gainID, new HeroTransItemInfoData(gainID, itemStorageData.SlotID, itemStorageData.ItemCount));
			}

			//트랜스 목록에서 빠지는 아이템이라면
			if (true == removeTransDict.ContainsKey(gainID))
			{
				if (true == infoDict.ContainsKey(gainID))
				{
					HeroTransItemInfoData itemInfoData = infoDict[gainID];

					// Only part of a stack may leave. For example, a stored count of 5 with 2
					// moved out leaves 3. With all 5 moved out it reaches 0 and the entry is
					// removed.
					itemInfoData.ItemCount -= removeTransDict[gainID];

					if (itemInfoData.ItemCount == 0)
					{
						infoDict.Remove(gainID);
					}
				}
			}
		}

		List<HeroTransItemInfoData> itemInfoDataList = new List<HeroTransItemInfoData>(infoDict.Values);
		// Sorted by HeroTransItemInfoData's own order, so the request list comes out in a fixed
		// order.
		itemInfoDataList.Sort();

		return itemInfoDataList;
	}

	/// <summary>
	/// Turns the equip view, with pending moves applied, into info records holding each item's ID,
	/// current slot and count, sorted the same way as the storage list.
	/// </summary>
	public List<HeroTransItemInfoData> GetEquipItemInfoList(TerritoryHeroData heroData)
	{
		List<HeroTransItemInfoData> equipItemInfoList = new List<HeroTransItemInfoData>();
		Dictionary<int, ITerritoryHeroItemData> heroItemInfoDict = GetHeroEquipItemDataDict(heroData);

		//헤로 월드 메인 씬에서 이미 데이터를 갖고 있기 때문에 문제없다.
		ITerritoryHeroItemData itemInfoData = null;
		foreach (int key in heroItemInfoDict.Keys)
		{
			if (heroItemInfoDict.TryGetValue(key, out itemInfoData))
			{
				equipItemInfoList.Add(new HeroTransItemInfoData(itemInfoData.ItemGainedID, itemInfoData.CurSlotID, itemInfoData.ItemCount));
			}
		}

		equipItemInfoList.Sort();

		return equipItemInfoList;
	}
	#endregion
}

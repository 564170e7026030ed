/*
 * Tracks how many units of each arm unit type a corps holds and derives corps totals from those
 * counts. Setting and adding both pass the resulting count to AddArmUnitCountSafely, which the
 * base class uses to drop zero or negative entries and which ArmCorpsTempData overrides. Each stat
 * total (attack, armor, hit points, food, moving, convoy) walks a copy of the stored types and
 * fetches each type's ArmUnitData. It uses the plain stat when Territory is null and the
 * territory's GetUnitBuff* value otherwise. Hero corps data for those buffs always comes from
 * DM.Inst.UserInfoData.CurrTerritoryData by m_CommanderHiredID.
 */
using System;
using System.Collections.Generic;
//--------------------------------------------------------------
public class ArmCorpsData : IArmCorpsData
{
	/// <summary>
	/// In the base class only counts of 1 or more stay stored; a type whose count reaches zero or
	/// below is removed rather than kept at 0.
	/// </summary>
	protected Dictionary<int, long> m_ArmUnitDict;   // [ArmUnitType] | ArmUnitCount
	//--------------------------
	private TerritoryData m_TerritoryData;
	private long m_CommanderHiredID;
	//----------------------------------------------------------
	public ArmCorpsData()
	{
		m_ArmUnitDict = new Dictionary<int, long>();
		m_TerritoryData = null;
		// -1 is the same value AllExploreCommander.LoadAllExPloreCommander returns when no
		// commander was saved for a territory.
		m_CommanderHiredID = -1L;
	}
	//----------------------------------------------------------
	public TerritoryData Territory
	{
		get { return m_TerritoryData; }
		set { m_TerritoryData = value; }
	}

	public long CommanderHiredID
	{
		get { return m_CommanderHiredID; }
		set { m_CommanderHiredID = value; }
	}
	//----------------------------------------------------------
	// 条件がバラバラだったり、より細かい条件が必要な場合、サブクラスで実装
	//----------------------------
	public void SetArmUnitCount(int unitType, long count)
	{
		// This sets rather than adds: with 5 stored, SetArmUnitCount(t, 2) leaves 2, and
		// SetArmUnitCount(t, 0) removes the type.
		if(!m_ArmUnitDict.ContainsKey(unitType))
			m_ArmUnitDict.Add(unitType, 0);

		AddArmUnitCountSafely(unitType, count);
	}

	public void AddArmUnitCount(int unitType, long count)
	{
		// The sum is passed as the new total. With 5 stored, adding -3 stores 2, while adding -7
		// gives -2, which the base class logs and removes.
		long nowCnt = 0;
		if(true == m_ArmUnitDict.TryGetValue(unitType, out nowCnt))
			AddArmUnitCountSafely(unitType, nowCnt + count);
		else
		{
			m_ArmUnitDict.Add(unitType, 0);
			AddArmUnitCountSafely(unitType, count);

		}
	}

	public long GetArmUnitCount(int unitType)
	{
		long count = 0;
		// A type with no entry reads as 0, which is also what a removed type reads back as.
		if(!m_ArmUnitDict.TryGetValue(unitType, out count))
			count = 0L;

		return count;
	}

	public long GetAllArmUnitCount()
	{
		// return number can be minus
		long count = 0L;
		// A negative sum needs a subclass such as ArmCorpsTempData, since the base
		// AddArmUnitCountSafely leaves only counts of 1 or more.
		foreach(long unitCount in m_ArmUnitDict.Values)
		{
			count += unitCount;
		}

		return count;
	}

	public long GetCorpsUnitCount()
	{
		long totalArmUnitCount = 0L;

		// Looping over a copy of the keys keeps the enumeration valid even if the dictionary
		// changes during it; every stat total below does the same.
		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);

		foreach(int unitType in armUnitTypeList)
		{
			totalArmUnitCount += GetArmUnitCount(unitType);
		}

		return totalArmUnitCount;
	}

	/// <summary>
	/// Same as GetCorpsAttackPoint(false).
	/// </summary>
	public long GetCorpsAttackPoint()
	{
		return GetCorpsAttackPoint(false);
	}

	public long GetCorpsAttackPoint(bool isCorps)
	{
		long totalAttackPoint = 0L;
		long unitAttackPoint = 0L;
		ArmUnitData armUnitData = null;
		// Looked up in CurrTerritoryData, not in Territory. It may be null, as the check below
		// allows, and it is passed to the buff call either way.
		HeroCorpsData heroCorpsData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroCorpsData(m_CommanderHiredID);
		if(heroCorpsData != null)
			heroCorpsData.GetSectionBuff();

		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);

		foreach(int unitType in armUnitTypeList)
		{
			armUnitData = GetArmUnitData(unitType);
			if(armUnitData != null)
			{
				// Each type adds its count times the per-unit value; for example, 3 units at 20
				// attack add 60. Types with no ArmUnitData are skipped after a logged warning.
				unitAttackPoint = (m_TerritoryData == null) ? armUnitData.AttackPoint : m_TerritoryData.GetUnitBuffAttackPoint(m_CommanderHiredID, armUnitData, true, heroCorpsData, isCorps);
				totalAttackPoint += (GetArmUnitCount(unitType) * unitAttackPoint);
			}
		}

		return totalAttackPoint;
	}

	/// <summary>
	/// Same sum as GetCorpsAttackPoint, but limited to types whose SectionType equals
	/// armSectionType, with the buff computed from heroData instead of m_CommanderHiredID.
	/// </summary>
	public long GetCommanderCorpsAttackPoint(TerritoryHeroData heroData, GLEnum.ArmSectionType armSectionType, bool isCorps)
	{
		long totalAttackPoint = 0L;
		long unitAttackPoint = 0L;
		ArmUnitData armUnitData = null;
		HeroCorpsData heroCorpsData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroCorpsData(m_CommanderHiredID);
		if(heroCorpsData != null)
			heroCorpsData.GetSectionBuff();

		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);

		foreach(int unitType in armUnitTypeList)
		{
			armUnitData = GetArmUnitData(unitType);
			if(armUnitData != null)
			{
				if(armUnitData.SectionType != armSectionType)
					continue;
				unitAttackPoint = (m_TerritoryData == null) ? armUnitData.AttackPoint : m_TerritoryData.GetUnitBuffAttackPoint(heroData, armUnitData, true, heroCorpsData, isCorps);
				totalAttackPoint += (GetArmUnitCount(unitType) * unitAttackPoint);
			}
		}

		return totalAttackPoint;
	}

	public long GetCorpsArmorPoint()
	{
		return GetCorpsArmorPoint(false);
	}

	/// <summary>
	/// Count-times-per-unit sum, using ArmorPoint or the territory's GetUnitBuffArmorPoint for the
	/// commander.
	/// </summary>
	public long GetCorpsArmorPoint(bool isCorps)
	{
		long totalArmorPoint = 0L;
		long unitArmorPoint = 0L;
		ArmUnitData armUnitData = null;
		HeroCorpsData heroCorpsData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroCorpsData(m_CommanderHiredID);

		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);

		foreach(int unitType in armUnitTypeList)
		{
			armUnitData = GetArmUnitData(unitType);
			if(armUnitData != null)
			{
				unitArmorPoint = (m_TerritoryData == null) ? armUnitData.ArmorPoint : m_TerritoryData.GetUnitBuffArmorPoint(m_CommanderHiredID, armUnitData, true, heroCorpsData, isCorps);
				totalArmorPoint += (GetArmUnitCount(unitType) * unitArmorPoint);
			}
		}

		return totalArmorPoint;
	}

	/// <summary>
	/// Armor counterpart of GetCommanderCorpsAttackPoint: the same section filter, with buffs based
	/// on heroData.
	/// </summary>
	public long GetCommanderCorpsArmorPoint(TerritoryHeroData heroData, GLEnum.ArmSectionType armSectionType, bool isCorps)
	{
		long totalArmorPoint = 0L;
		long unitArmorPoint = 0L;
		ArmUnitData armUnitData = null;
		HeroCorpsData heroCorpsData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroCorpsData(m_CommanderHiredID);

		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);

		foreach(int unitType in armUnitTypeList)
		{
			armUnitData = GetArmUnitData(unitType);
			if(armUnitData != null)
			{
				if(armUnitData.SectionType != armSectionType)
					continue;
				unitArmorPoint = (m_TerritoryData == null) ? armUnitData.ArmorPoint : m_TerritoryData.GetUnitBuffArmorPoint(heroData, armUnitData, true, heroCorpsData, isCorps);
				totalArmorPoint += (GetArmUnitCount(unitType) * unitArmorPoint);
			}
		}

		return totalArmorPoint;
	}

	public long GetCorpsHitPoint()
	{
		return GetCorpsHitPoint(false);
	}

	/// <summary>
	/// Count-times-per-unit sum of HitPoint, or of the territory's buffed hit points when Territory
	/// is set.
	/// </summary>
	public long GetCorpsHitPoint(bool isCorps)
	{
		long totalHitPoint = 0L;
		long unitHitPoint = 0L;
		ArmUnitData armUnitData = null;
		HeroCorpsData heroCorpsData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroCorpsData(m_CommanderHiredID);

		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);

		foreach(int unitType in armUnitTypeList)
		{
			armUnitData = GetArmUnitData(unitType);
			if(armUnitData != null)
			{
				unitHitPoint = (m_TerritoryData == null) ? armUnitData.HitPoint : m_TerritoryData.GetUnitBuffHitPoint(m_CommanderHiredID, armUnitData, true, heroCorpsData, isCorps);
				totalHitPoint += (GetArmUnitCount(unitType) * unitHitPoint);
			}
		}

		return totalHitPoint;
	}

	/// <summary>
	/// The buff call here takes neither the true flag nor isCorps that the attack and armor totals
	/// pass.
	/// </summary>
	public long GetCorpsBattleReqFood()
	{
		long battleReqFood = 0;
		long unitBattleReqFood = 0;
		ArmUnitData armUnitData = null;
		HeroCorpsData heroCorpsData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroCorpsData(m_CommanderHiredID);

		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);

		foreach(int unitType in armUnitTypeList)
		{
			armUnitData = GetArmUnitData(unitType);
			if(armUnitData != null)
			{
				unitBattleReqFood = (m_TerritoryData == null) ? armUnitData.BattleReqFood : m_TerritoryData.GetUnitBuffBattleReqFood(m_CommanderHiredID, armUnitData, heroCorpsData);
				battleReqFood += (GetArmUnitCount(unitType) * unitBattleReqFood);
			}
		}

		return battleReqFood;
	}

	/// <summary>
	/// Same sum as GetCorpsBattleReqFood but kept in double through GetUnitBuffBattleRawReqFood;
	/// without Territory, the long BattleReqFood is widened to double.
	/// </summary>
	public double GetCorpsBattleRawReqFood()
	{
		double battleRawReqFood = 0;
		double unitBattleRawReqFood = 0;
		ArmUnitData armUnitData = null;
		HeroCorpsData heroCorpsData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroCorpsData(m_CommanderHiredID);

		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);

		foreach(int unitType in armUnitTypeList)
		{
			armUnitData = GetArmUnitData(unitType);
			if(armUnitData != null)
			{
				unitBattleRawReqFood = (m_TerritoryData == null) ? armUnitData.BattleReqFood : m_TerritoryData.GetUnitBuffBattleRawReqFood(m_CommanderHiredID, armUnitData, heroCorpsData);
				battleRawReqFood += (GetArmUnitCount(unitType) * unitBattleRawReqFood);
			}
		}

		return battleRawReqFood;
	}

	public long GetCorpsMovingPoint()
	{
		// long.MaxValue means that no unit has been seen yet. If it survives the loop, no type
		// qualified and 0 is returned.
		long lowestMovingPoint = long.MaxValue;
		long unitMovingPoint = 0L;
		ArmUnitData armUnitData = null;
		HeroCorpsData heroCorpsData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroCorpsData(m_CommanderHiredID);

		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);

		foreach(int unitType in armUnitTypeList)
		{
			armUnitData = GetArmUnitData(unitType);
			// Types with a count of zero or below are ignored, so negative entries in
			// ArmCorpsTempData don't affect the minimum.
			if(armUnitData != null && GetArmUnitCount(unitType) > 0)
			{
				unitMovingPoint = (m_TerritoryData == null) ? armUnitData.MovingPoint : m_TerritoryData.GetUnitBuffMovingPoint(m_CommanderHiredID, armUnitData, true, heroCorpsData);
				// The corps takes the smallest per-unit value regardless of how many units each
				// type has; types at 5 and 8 give 5.
				lowestMovingPoint = Math.Min(lowestMovingPoint, unitMovingPoint);
			}
		}

		return (lowestMovingPoint == long.MaxValue) ? 0L : lowestMovingPoint;
	}

	/// <summary>
	/// Summed like the other totals, with only the commander ID and hero corps data passed to the
	/// buff call.
	/// </summary>
	public long GetCorpsConvoyPoint()
	{
		long ttConvoyPoint = 0L;
		long unitConvoyPoint = 0L;
		ArmUnitData armUnitData = null;
		HeroCorpsData heroCorpsData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroCorpsData(m_CommanderHiredID);

		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);

		foreach(int unitType in armUnitTypeList)
		{
			armUnitData = GetArmUnitData(unitType);
			if(armUnitData != null)
			{
				unitConvoyPoint = (m_TerritoryData == null) ? armUnitData.ConvoyPoint : m_TerritoryData.GetUnitBuffConvoyPoint(m_CommanderHiredID, armUnitData, heroCorpsData);
				ttConvoyPoint += (GetArmUnitCount(unitType) * unitConvoyPoint);
			}
		}

		return ttConvoyPoint;
	}

	public List<int> GetArmUnitTypeList()
	{
		// Returns a copy, so changing the list does not change the stored types.
		return new List<int>(m_ArmUnitDict.Keys);
	}

	public List<ArmUnitData> GetArmUnitList()
	{
		List<ArmUnitData> armUnitList = new List<ArmUnitData>();
		List<int> armUnitTypeList = new List<int>(m_ArmUnitDict.Keys);
		ArmUnitData armUnitData = null;

		foreach(int unitType in armUnitTypeList)
		{
			// Types without ArmUnitData are left out, so this list can be shorter than
			// GetArmUnitTypeList.
			armUnitData = GetArmUnitData(unitType);
			if(armUnitData != null)
			{
				armUnitList.Add(armUnitData);
			}
		}

		// IsDrillSort is a static flag shared by all ArmUnitData users. It is set to false right
		// before Sort and stays false afterwards.
		ArmUnitData.IsDrillSort = false;
		armUnitList.Sort();

		return armUnitList;
	}

	public void ClearArmUnitList()
	{
		// Only the counts are cleared; Territory and CommanderHiredID keep their values.
		m_ArmUnitDict.Clear();
	}
	//----------------------------------------------------------
	protected virtual void AddArmUnitCountSafely(int unitType, long count)
	{
		// count is the new total to store, not an amount to add. A negative total is logged and,
		// like 0, removes the type, so no entry is left holding 0 or less.
		if(count < 0)
		{
			GL.Inst.DebugLogWarning("ArmCoprsData::AddArmUnitCount(" + unitType.ToString() + ") : ArmUnitCount can't be less than zero!");
			m_ArmUnitDict.Remove(unitType);
		}
		else if(count == 0)
		{
			m_ArmUnitDict.Remove(unitType);
		}
		else
		{
			m_ArmUnitDict[unitType] = count;
		}
	}
	//----------------------------------------------------------
	private ArmUnitData GetArmUnitData(int unitType)
	{
		// A null result is logged and returned, and every caller in this class skips a type whose
		// data is null.
		ArmUnitData armUnitData = DM.Inst.GetArmUnitData(unitType);
		if(armUnitData == null)
		{
			GL.Inst.DebugLogWarning("ArmCorpsData::GetArmUnitData(" + unitType.ToString() + ") : ArmUnitData has not found!");
		}

		return armUnitData;
	}
	//----------------------------------------------------------
}
//--------------------------------------------------------------

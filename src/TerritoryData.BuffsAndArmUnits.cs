using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 영지 관련 데이터
/// </summary>
public partial class TerritoryData : IArmCorpsData
{
	#region ArmCorps(군단) 계산 함수들

	// 특정 유닛에 대한 마법방어력 (유니크 누적)
	public long GetUnitBuffMagicArmorPoint(TerritoryHeroData commanderHero, ArmUnitData armUnit, bool withItem, HeroCorpsData corpsData, bool withCorps)
	{
		// 기본 마법방어력
		double nMagicArmorPoint = armUnit.MagicArmorPoint;

		// 테크로 누적된 보정치 계산
		double nPlusMArmorPoint = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusArmorPoint, armUnit.UnitType);
		nPlusMArmorPoint += GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusMArmorPoint, armUnit.UnitType);
		double nIncreasingMArmorPoint = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.IncreasingArmorPoint, armUnit.UnitType);
		nIncreasingMArmorPoint += GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.IncreasingMArmorPoint, armUnit.UnitType);

		// 테크에서 받은 보너스를 기본값에 적용한다
		nMagicArmorPoint = (nMagicArmorPoint + nPlusMArmorPoint) * (1.0d + nIncreasingMArmorPoint);

		// 추가되는 특정유닛 관련 보정치 계산
		nPlusMArmorPoint = 0;
		nIncreasingMArmorPoint = 0;
		{
			// 사령관 영웅 특성 (버프)	
			if (commanderHero != null)
			{
				nPlusMArmorPoint += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusArmorPoint, armUnit.UnitType, commanderHero);									// 방어력 증가
				nPlusMArmorPoint += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusMArmorPoint, armUnit.UnitType, commanderHero);								// 기본 마법 방어 증가
				nIncreasingMArmorPoint += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.IncreasingArmorPoint, armUnit.UnitType, commanderHero);					// 방어력 증가 (%)
				nIncreasingMArmorPoint += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.IncreasingMArmorPoint, armUnit.UnitType, commanderHero);				// 기본 마법 방어 증가 (%)

				// 군단 전술 조정 효과
				if (corpsData != null && withCorps == true)
				{
					// FormationID is cast to GLEnum.HeroFormation. When the lookup returns null,
					// the formation adds nothing.
					FormationData formationData = DM.Inst.GetFormationData((GLEnum.HeroFormation)corpsData.FormationID);
					if (formationData != null)
					{
						nPlusMArmorPoint += formationData.GetEffectData(GLEnum.BuffEffectType.PlusArmorPoint, armUnit.UnitType);
						nPlusMArmorPoint += formationData.GetEffectData(GLEnum.BuffEffectType.PlusMArmorPoint, armUnit.UnitType);
						nIncreasingMArmorPoint += formationData.GetEffectData(GLEnum.BuffEffectType.IncreasingArmorPoint, armUnit.UnitType);
						nIncreasingMArmorPoint += formationData.GetEffectData(GLEnum.BuffEffectType.IncreasingMArmorPoint, armUnit.UnitType);
					}
				}
			}
        }

        // 영웅 특성으로 획득한 보정값을 기본값에 적용한다
        nMagicArmorPoint = 	(nMagicArmorPoint + nPlusMArmorPoint) * (1.0d + nIncreasingMArmorPoint);

		// 아이템 사용에 의한 증가 보정치
		if (withItem == true)
		{
			// 군단 상점 아이템 사용에 의한 증가 보정치
			nIncreasingMArmorPoint = GetItemUsingCount(GLEnum.ShopItemType.IncreasingUnitArmorPoint);
			// The value from GetItemUsingCount is used as a fractional increase, so 0 leaves the
			// result unchanged.
			nMagicArmorPoint *= (1.0d + nIncreasingMArmorPoint);
		}

		// 결과를 복사하여 리턴한다. (소수점은 버림)
		return (long)Math.Floor(nMagicArmorPoint);
	}

    // 특정 유닛에 대한 방어력 (유니크 누적)
    public long GetUnitBuffArmorPoint(ArmUnitData armUnit,bool withItem)
    {
        // This overload applies no commander and no corps, so only tech and, optionally, item
        // bonuses count.
        return GetUnitBuffArmorPoint(null,armUnit,withItem,null,false);
    }

	// 특정 유닛에 대한 방어력 (유니크 누적)
	public long GetUnitBuffArmorPoint(long commanderHiredID, ArmUnitData armUnit, bool withItem, HeroCorpsData corpsData, bool withCorps)
	{
		TerritoryHeroData commanderHero = null;
		// A commanderHiredID of -1 means no commander. In that case no hero lookup is made, and
		// the commander and formation bonuses are skipped.
		if (commanderHiredID != -1)
		{
			commanderHero = GetHeroData(commanderHiredID);
        }
        // This is the sum of the light, heavy and magic armor values. Each is floored on its own
        // first, so the sum can be up to 2 lower than flooring the combined value.
        return (GetUnitBuffLightArmorPoint(commanderHero, armUnit, withItem, corpsData, withCorps) + GetUnitBuffHeavyArmorPoint(commanderHero, armUnit, withItem, corpsData, withCorps) + GetUnitBuffMagicArmorPoint(commanderHero, armUnit, withItem, corpsData, withCorps));
	}
    // 특정 유닛에 대한 방어력 (유니크 누적)
    public long GetUnitBuffArmorPoint(TerritoryHeroData heroData, ArmUnitData armUnit, bool withItem, HeroCorpsData corpsData, bool withCorps)
    {
        //여기는 영지가 아닌 가운데 영웅 데이터로 계산
        return (GetUnitBuffLightArmorPoint(heroData, armUnit, withItem, corpsData, withCorps) + GetUnitBuffHeavyArmorPoint(heroData, armUnit, withItem, corpsData, withCorps) + GetUnitBuffMagicArmorPoint(heroData, armUnit, withItem, corpsData, withCorps));
    }

    // 특정 유닛에 대한 이동력 (유니크 누적)
    public long GetUnitBuffMovingPoint(ArmUnitData armUnit)
    {
        // This uses no commander, no item and no corps, so only tech and the guild multiplier
        // apply.
        return GetUnitBuffMovingPoint(-1, armUnit, false, null);
    }

	// 특정 유닛에 대한 이동력 (유니크 누적)
	public long GetUnitBuffMovingPoint(long commanderHiredID, ArmUnitData armUnit, bool withItem, HeroCorpsData corpsData)
	{
		// 기본 이동력
		double nMovingPoint = armUnit.MovingPoint;

		// 테크로 누적된 보정치 계산
		double nPlusMovingPoint = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusMovingPoint, armUnit.UnitType);
		double nIncreasingMovingPoint = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.IncreasingMovingPoint, armUnit.UnitType);

		// 테크에서 받은 보너스를 기본값에 적용한다
		nMovingPoint = (nMovingPoint + nPlusMovingPoint) * (1.0d + nIncreasingMovingPoint);

		// 추가되는 특정유닛 관련 보정치 계산
		nPlusMovingPoint = 0;
		nIncreasingMovingPoint = 0;
		// 사령관 영웅 특성 (버프)
		TerritoryHeroData commanderHero = null;
		if (commanderHiredID != -1)
		{
			commanderHero = GetHeroData(commanderHiredID);
		}
		if (commanderHero != null)
		{
			nPlusMovingPoint += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusMovingPoint, armUnit.UnitType, commanderHero);
			nIncreasingMovingPoint += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.IncreasingMovingPoint, armUnit.UnitType, commanderHero);
						
			// 군단 전술 조정 효과
			if (corpsData != null)
			{
				FormationData formationData = DM.Inst.GetFormationData((GLEnum.HeroFormation)corpsData.FormationID);
				if (formationData != null)
				{
					nPlusMovingPoint += formationData.GetEffectData(GLEnum.BuffEffectType.PlusMovingPoint, armUnit.UnitType);
					nIncreasingMovingPoint += formationData.GetEffectData(GLEnum.BuffEffectType.IncreasingMovingPoint, armUnit.UnitType);
				}
			}
		}

		// 영웅 특성으로 획득한 보정값을 기본값에 적용한다
		nMovingPoint = (nMovingPoint + nPlusMovingPoint) * (1.0d + nIncreasingMovingPoint);

		// 길드의 [바벨 타워 건설의 비밀] 효과
		nMovingPoint = nMovingPoint * DM.Inst.GuildData.GetIncreasingMovingPointEffectValue;

		// 아이템 사용에 의한 증가 보정치
		if (withItem == true)
		{
			// 군단 상점 아이템 사용에 의한 증가 보정치
			nIncreasingMovingPoint = GetItemUsingCount(GLEnum.ShopItemType.IncreasingMovSpeed);
			nMovingPoint *= (1.0d + nIncreasingMovingPoint);
		}

		// Results of 1 or below become 1, so a unit's moving point never drops under 1, even when
		// the multipliers push it toward zero.
		long resultValue = (long)Math.Floor(nMovingPoint);
		if (resultValue <= 1)
		{
			resultValue = 1;
		}

		// 결과를 복사하여 리턴한다. (소수점은 버림)
		return resultValue;
	}

	// 유닛별 수송력
	public long GetUnitBuffConvoyPoint(ArmUnitData armUnit)
	{
		return GetUnitBuffConvoyPoint(-1, armUnit, null);
	}

    // 유닛별 수송력
    public long GetUnitBuffConvoyPoint(long commanderHiredID, ArmUnitData armUnit, HeroCorpsData corpsData)
	{
		// 기본 수송력
		double nConvoyPoint = armUnit.ConvoyPoint;

		// 테크로 누적된 보정치 계산
		double nPlusConvoyPoint = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusConvoyPoint, armUnit.UnitType);
		double nIncreasingConvoyPoint = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.IncreasingConvoyPoint, armUnit.UnitType);

		// 테크에서 받은 보너스를 기본값에 적용한다
		nConvoyPoint = (nConvoyPoint + nPlusConvoyPoint) * (1.0d + nIncreasingConvoyPoint);

		// 추가되는 특정유닛 관련 보정치 계산
		nPlusConvoyPoint = 0;
		nIncreasingConvoyPoint = 0;
		// 사령관 영웅 특성 (버프)
		TerritoryHeroData commanderHero = null;
		if (commanderHiredID != -1)
		{
			commanderHero = GetHeroData(commanderHiredID);
		}
		if (commanderHero != null)
		{
			nPlusConvoyPoint += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusConvoyPoint, armUnit.UnitType, commanderHero);
			nIncreasingConvoyPoint += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.IncreasingConvoyPoint, armUnit.UnitType, commanderHero);

			// 군단 전술 조정 효과
			if (corpsData != null)
			{
				// The corps section buff applies only to Transport units, and it is added as a
				// percentage.
				if (armUnit.SectionType == GLEnum.ArmSectionType.Transport)
				{
					//운송병 군단 능력
					nIncreasingConvoyPoint += corpsData.GetArmSectionBuffData(armUnit.SectionType);
				}

				FormationData formationData = DM.Inst.GetFormationData((GLEnum.HeroFormation)corpsData.FormationID);
				if (formationData != null)
				{
					nPlusConvoyPoint += formationData.GetEffectData(GLEnum.BuffEffectType.PlusConvoyPoint, armUnit.UnitType);
					nIncreasingConvoyPoint += formationData.GetEffectData(GLEnum.BuffEffectType.IncreasingConvoyPoint, armUnit.UnitType);
				}
			}

		}

		// 영웅 특성으로 획득한 보정값을 기본값에 적용한다
		nConvoyPoint = (nConvoyPoint + nPlusConvoyPoint) * (1.0d + nIncreasingConvoyPoint);

		// 결과를 복사하여 리턴한다. (소수점은 버림)
		return (long)Math.Floor(nConvoyPoint);
	}

	// 유닛별 전투집결 필요식량
	public long GetUnitBuffBattleReqFood(ArmUnitData armUnit)
	{
		return GetUnitBuffBattleReqFood(-1, armUnit, null);
	}

	// 유닛별 전투집결 필요식량
	public long GetUnitBuffBattleReqFood(long commanderHiredID, ArmUnitData armUnit, HeroCorpsData corpsData)
	{
		// 기본 식비
		double nReqFood = armUnit.BattleReqFood;

		// 테크로 누적된 보정치 계산
		double nPlusReqFood = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusBattleReqFood, armUnit.UnitType);
		double nReducingReqFood = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.ReducingBattleReqFood, armUnit.UnitType);

		// 테크에서 받은 보너스를 기본값에 적용한다
		nReqFood = (nReqFood + nPlusReqFood) * (1.0d - nReducingReqFood);

		// 추가되는 특정유닛 관련 보정치 계산
		nPlusReqFood = 0;
		nReducingReqFood = 0;
		// 사령관 영웅 특성 (버프)
		TerritoryHeroData commanderHero = null;
		if (commanderHiredID != -1)
		{
			commanderHero = GetHeroData(commanderHiredID);
		}
		if (commanderHero != null)
		{
			nPlusReqFood += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusBattleReqFood, armUnit.UnitType, commanderHero);
			nReducingReqFood += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.ReducingBattleReqFood, armUnit.UnitType, commanderHero);
		
			// 군단 전술 조정 효과
			if (corpsData != null)
			{
				FormationData formationData = DM.Inst.GetFormationData((GLEnum.HeroFormation)corpsData.FormationID);
				if (formationData != null)
				{
					nPlusReqFood += formationData.GetEffectData(GLEnum.BuffEffectType.PlusBattleReqFood, armUnit.UnitType);
					nReducingReqFood += formationData.GetEffectData(GLEnum.BuffEffectType.ReducingBattleReqFood, armUnit.UnitType);
				}
			}
		}

		// 영웅 특성으로 획득한 보정값을 기본값에 적용한다
		nReqFood = (nReqFood + nPlusReqFood) * (1.0d - nReducingReqFood);

		// 길드의 [바벨 타워 건설의 비밀] 효과
		nReqFood = nReqFood * DM.Inst.GuildData.GetReducingBattleReqFoodEffectValue;

        // 결과를 복사하여 리턴한다. (소수점은 버림)
        return (long)Math.Floor(nReqFood);
	}

	/// <summary>
	/// This does the same steps as GetUnitBuffBattleReqFood but returns the unrounded double, so a
	/// caller can multiply by a unit count or sum values before flooring.
	/// </summary>
	public double GetUnitBuffBattleRawReqFood(long commanderHiredID, ArmUnitData armUnit, HeroCorpsData corpsData)
	{
		// 기본 식비
		double nReqFood = armUnit.BattleReqFood;

		// 테크로 누적된 보정치 계산
		double nPlusReqFood = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusBattleReqFood, armUnit.UnitType);
		double nReducingReqFood = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.ReducingBattleReqFood, armUnit.UnitType);

		// 테크에서 받은 보너스를 기본값에 적용한다
		nReqFood = (nReqFood + nPlusReqFood) * (1.0d - nReducingReqFood);

		// 추가되는 특정유닛 관련 보정치 계산
		nPlusReqFood = 0;
		nReducingReqFood = 0;
		// 사령관 영웅 특성 (버프)
		TerritoryHeroData commanderHero = null;
		if (commanderHiredID != -1)
		{
			commanderHero = GetHeroData(commanderHiredID);
		}
		if (commanderHero != null)
		{
			nPlusReqFood += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusBattleReqFood, armUnit.UnitType, commanderHero);
			nReducingReqFood += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.ReducingBattleReqFood, armUnit.UnitType, commanderHero);
		
			// 군단 전술 조정 효과
			if (corpsData != null)
			{
				FormationData formationData = DM.Inst.GetFormationData((GLEnum.HeroFormation)corpsData.FormationID);
				if (formationData != null)
				{
					nPlusReqFood += formationData.GetEffectData(GLEnum.BuffEffectType.PlusBattleReqFood, armUnit.UnitType);
					nReducingReqFood += formationData.GetEffectData(GLEnum.BuffEffectType.ReducingBattleReqFood, armUnit.UnitType);
				}
			}
		}

		// 영웅 특성으로 획득한 보정값을 기본값에 적용한다
		nReqFood = (nReqFood + nPlusReqFood) * (1.0d - nReducingReqFood);

		// 길드의 [바벨 타워 건설의 비밀] 효과
		nReqFood = nReqFood * DM.Inst.GuildData.GetReducingBattleReqFoodEffectValue;

		// 결과를 리턴한다.
		return nReqFood;
	}

	#endregion

	#region Heor(영웅) 계산 함수들

	// 힘 (유니크 누적)
	public int GetHeroBuffStrength(TerritoryHeroData heroData, int basicValue)
	{
		double nStrength = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusStrength));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingStrength);
		nStrength = (nStrength + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusStrength, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingStrength, heroData);
		nStrength = (nStrength + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nStrength);
	}

	// 지능 (유니크 누적)
	public int GetHeroBuffIntelligence(TerritoryHeroData heroData, int basicValue)
	{
		double nIntelligence = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusIntelligence));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingIntelligence);
		nIntelligence = (nIntelligence + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusIntelligence, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingIntelligence, heroData);
		nIntelligence = (nIntelligence + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nIntelligence);
	}

	// 민첩성 (유니크 누적)
	public int GetHeroBuffDexterity(TerritoryHeroData heroData, int basicValue)
	{
		double nDexterity = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusDexterity));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingDexterity);
		nDexterity = (nDexterity + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusDexterity, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingDexterity, heroData);
		nDexterity = (nDexterity + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nDexterity);
	}

	// 컨디션 (유니크 누적)
	public int GetHeroBuffCondition(TerritoryHeroData heroData, int basicValue)
	{
		double nCondition = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusCondition));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingCondition);
		nCondition = (nCondition + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusCondition, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingCondition, heroData);
		nCondition = (nCondition + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nCondition);
	}

	// 매력 (유니크 누적)
	public int GetHeroBuffCharm(TerritoryHeroData heroData, int basicValue)
	{
		double nCharm = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusCharm));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingCharm);
		nCharm = (nCharm + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusCharm, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingCharm, heroData);
		nCharm = (nCharm + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nCharm);
	}

	// 행운 (유니크 누적)
	public int GetHeroBuffLuck(TerritoryHeroData heroData, int basicValue)
	{
		double nLuck = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusLuck));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingLuck);
		nLuck = (nLuck + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusLuck, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingLuck, heroData);
		nLuck = (nLuck + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nLuck);
	}

	// 통솔 (유니크 누적)
	public int GetHeroBuffLeadership(TerritoryHeroData heroData, int basicValue)
	{
		double nLeadership = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusLeadership));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingLeadership);
		nLeadership = (nLeadership + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusLeadership, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingLeadership, heroData);
		nLeadership = (nLeadership + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nLeadership);
	}

	// 정치력 (유니크 누적)
	public int GetHeroBuffStatesmanship(TerritoryHeroData heroData, int basicValue)
	{
		double nStatesmanship = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusStatesmanship));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingStatesmanship);
		nStatesmanship = (nStatesmanship + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusStatesmanship, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingStatesmanship, heroData);
		nStatesmanship = (nStatesmanship + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nStatesmanship);
	}

	// 수송력
	public int GetHeroBuffConvoyPoint(TerritoryHeroData heroData, int basicValue)
	{
		double nHeroConvoyPoint = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusHeroConvoyPoint));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingHeroConvoyPoint);
		nHeroConvoyPoint = (nHeroConvoyPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroConvoyPoint, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroConvoyPoint, heroData);
		nHeroConvoyPoint = (nHeroConvoyPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nHeroConvoyPoint);
	}

	// 체력
	public int GetHeroBuffHitPointMax(TerritoryHeroData heroData, int basicValue)
	{
		double nHeroHitPoint = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusHeroHitPoint));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingHeroHitPoint);
		nHeroHitPoint = (nHeroHitPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroHitPoint, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroHitPoint, heroData);
		nHeroHitPoint = (nHeroHitPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nHeroHitPoint);
	}

	// 공격력
	public int GetHeroBuffAttackPoint(TerritoryHeroData heroData, int basicValue)
	{
		double nHeroAttack = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusHeroATKPoint));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingHeroATKPoint);
		nHeroAttack = (nHeroAttack + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroATKPoint, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroATKPoint, heroData);
		nHeroAttack = (nHeroAttack + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nHeroAttack);
	}

	// 경방어력
	public int GetHeroBuffLightArmorPoint(TerritoryHeroData heroData, int basicValue)
	{
		double nLightArmorPoint = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusHeroLArmorPoint));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingHeroLArmorPoint);
		nLightArmorPoint = (nLightArmorPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroLArmorPoint, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroLArmorPoint, heroData);
		nLightArmorPoint = (nLightArmorPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nLightArmorPoint);
	}

	// 중방어력
	public int GetHeroBuffHeavyArmorPoint(TerritoryHeroData heroData, int basicValue)
	{
		double nHeavyArmorPoint = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusHeroHArmorPoint));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingHeroHArmorPoint);
		nHeavyArmorPoint = (nHeavyArmorPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroHArmorPoint, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroHArmorPoint, heroData);
		nHeavyArmorPoint = (nHeavyArmorPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nHeavyArmorPoint);
	}

	// 마방어력
	public int GetHeroBuffMagicArmorPoint(TerritoryHeroData heroData, int basicValue)
	{
		double nMagicArmorPoint = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusHeroMArmorPoint));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingHeroMArmorPoint);
		nMagicArmorPoint = (nMagicArmorPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroMArmorPoint, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroMArmorPoint, heroData);
		nMagicArmorPoint = (nMagicArmorPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nMagicArmorPoint);
	}

	// 식비
	public int GetHeroBuffBattleReqFood(TerritoryHeroData heroData, int basicValue)
	{
		double nReqFood = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		double nReducing = GetBuffEffectValue(GLEnum.BuffEffectType.ReducingBattleReqFood);
		// Math.Max keeps the factor at zero or above. A total reduction of 1.2 leaves food at 0
		// and never makes it negative.
		nReqFood = nReqFood * Math.Max(0, 1.0d - nReducing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nReducing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.ReducingBattleReqFood, heroData);
		// The hero's own reduction multiplies onto the territory reduction rather than adding to
		// it. With 0.2 and then 0.1, 100 food becomes 80 and then 72.
		nReqFood = nReqFood * Math.Max(0, 1.0d - nReducing);

		// 복사하여 리턴한다. (소수점은 버림)
		return (int)Math.Floor(nReqFood);
	}

	/// <summary>
	/// This does the same steps as GetHeroBuffBattleReqFood but keeps the fraction, so a caller can
	/// add several heroes together before rounding down once.
	/// </summary>
	public double GetHeroBuffBattleRawReqFood(TerritoryHeroData heroData, int basicValue)
	{
		double nReqFood = (double)basicValue;

		// 영지 버프에 의한 보정치 계산하여 적용
		double nReducing = GetBuffEffectValue(GLEnum.BuffEffectType.ReducingBattleReqFood);
		nReqFood = nReqFood * Math.Max(0, 1.0d - nReducing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nReducing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.ReducingBattleReqFood, heroData);
		nReqFood = nReqFood * Math.Max(0, 1.0d - nReducing);

		// 복사하여 리턴한다.
		return nReqFood;
	}

	// 이동력
	public int GetHeroBuffMovingPoint(TerritoryHeroData heroData, int basicValue)
	{
		double nMovingPoint = (double)basicValue;
			
		// 영지 버프에 의한 보정치 계산하여 적용
		int nPlus = (int)Math.Floor(GetBuffEffectValue(GLEnum.BuffEffectType.PlusHeroMovingPoint));
		double nIncreasing = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingHeroMovingPoint);
		nMovingPoint = (nMovingPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 영웅 특성에 의한 보정치 계산하여 적용
		nPlus = (int)Math.Floor(GetBuffHeroOwnValue(GLEnum.BuffEffectType.PlusHeroMovingPoint, heroData));
		nIncreasing = GetBuffHeroOwnValue(GLEnum.BuffEffectType.IncreasingHeroMovingPoint, heroData);
		nMovingPoint = (nMovingPoint + (double)nPlus) * (1.0d + nIncreasing);

		// 길드의 [바벨 타워 건설의 비밀] 효과
		nMovingPoint = nMovingPoint * DM.Inst.GuildData.GetIncreasingMovingPointEffectValue;

		// 군단 상점 아이템 사용에 의한 증가 보정치
		nIncreasing = GetItemUsingCount(GLEnum.ShopItemType.IncreasingMovSpeed);
		// The item bonus is always applied for heroes. Unlike the unit version, there is no
		// withItem switch here.
		nMovingPoint *= (1.0d + nIncreasing);

		// There is no floor of 1 here, unlike the unit moving point, so a hero can come out at 0.
		return (int)Math.Floor(nMovingPoint);
	}

	#endregion

	#region 군단(유닛) 계산 함수들

	// 유닛의 수량을 설정한다.
	public void SetArmUnitCount(int unitType, long count)
	{
		m_ArmCorpsData.SetArmUnitCount(unitType, count);
	}

	// 유닛의 수량을 누적해준다.
	public void AddArmUnitCount(int unitType, long count)
	{
		m_ArmCorpsData.AddArmUnitCount(unitType, count);
	}

	// 유닛의 수량을 가져온다.
	public long GetArmUnitCount(int unitType)
	{
		return m_ArmCorpsData.GetArmUnitCount(unitType);
	}

	// 군단의 유닛 총개수
	public long GetCorpsUnitCount()
	{
		return m_ArmCorpsData.GetCorpsUnitCount();
	}

	// 군단의 공격력.(유닛 공격력 x 유닛 수)의 합
	public long GetCorpsAttackPoint()
	{
		return m_ArmCorpsData.GetCorpsAttackPoint();
	}

	// 군단 경방어력.(유닛 경방어력 x 유닛 수)의 합
	public long GetCorpsArmorPoint()
	{
		return m_ArmCorpsData.GetCorpsArmorPoint();
	}

	// 군단 체력.(유닛 체력 x 유닛 수)의 합
	public long GetCorpsHitPoint()
	{
		return m_ArmCorpsData.GetCorpsHitPoint();
	}
        
	public long GetCorpsBattleReqFood()
	{
		return m_ArmCorpsData.GetCorpsBattleReqFood();
	}

	// 병과 이동력.(타입별 유닛 이동력 중 최저 이동력) x 유닛 수
	public long GetCorpsMovingPoint()
	{
		return m_ArmCorpsData.GetCorpsMovingPoint();
	}

	// 군단 수송력.(유닛 수송력 x 유닛 수)의 합
	public long GetCorpsConvoyPoint()
	{
		return m_ArmCorpsData.GetCorpsConvoyPoint();
	}

    // 유닛 Type 리스트를 가져온다.
    public List<int> GetArmUnitTypeList()
    {
        return m_ArmCorpsData.GetArmUnitTypeList();
    }

    // 유닛 리스트를 가져온다.
    public List<ArmUnitData> GetArmUnitList()
    {
        return m_ArmCorpsData.GetArmUnitList();
    }

    // 유닛 리스트를 지운다.
    public void ClearArmUnitList()
    {
        m_ArmCorpsData.ClearArmUnitList();
    }

	public void ClearTotalArmUnitDataCount()
	{
		// This empties the totals, so lookups for any unit type return 0 until counts are added
		// again.
		m_TotalArmUnitDataDict.Clear();
	}

	public void AddTotalArmUnitDataCount(int unitType, long unitCount)
	{
		// Add keeps the first value and logs a warning when the key already exists. Use
		// UpdateTotalArmUnitDataCount to overwrite a value.
		if (m_TotalArmUnitDataDict.ContainsKey(unitType) == true)
		{
			GL.Inst.DebugLogWarning($"TerritoryData::AddTotalArmUnitData({unitType}) key has already existed!");
			return;
		}

		m_TotalArmUnitDataDict.Add(unitType, unitCount);
	}

	public void UpdateTotalArmUnitDataCount(int unitType, long unitCount)
	{
		if (m_TotalArmUnitDataDict.ContainsKey(unitType) == true)
		{
			// This overwrites the count when the type is already present and adds it otherwise, so
			// it never hits the duplicate warning.
			m_TotalArmUnitDataDict[unitType] = unitCount;
		}
		else
		{
			m_TotalArmUnitDataDict.Add(unitType, unitCount);
		}
	}

	public long GetTotalArmUnitDataCount(int unitType)
	{
		long nCount = 0;
		// TryGetValue sets nCount to 0 when the key is missing, so an unknown unit type reads as
		// zero units.
		m_TotalArmUnitDataDict.TryGetValue(unitType, out nCount);

		return nCount;
	}

	public void SetTotalArmUnitData(ArmUnitTypeData armUnitTypeData)
	{
		m_TotalArmUnitData = armUnitTypeData;
	}

	public ArmUnitTypeData GetTotalArmUnitData()
	{
		return m_TotalArmUnitData;
	}

    #endregion

    #region 자원생산시간 설정용 

    // 영지 Land관련 갱신 (몇 초 간격으로 갱신되는 것은 아님)
    private void UpdateLandData()
	{
		foreach (LandData landData in m_LandDataDict.Values)
		{
			landData.Update();			
		}
	}

	#endregion

	#region 양병장 동원연습 관련

	// 유닛 동원연습 획득 시간 체크
	private void UpdateArmUnitDrillData()
	{
		foreach (ArmUnitDrillData armUnitDrillData in m_ArmUnitDrillDict.Values)
		{
			armUnitDrillData.Update();
		}
	}
	
	#endregion

	#region 영토의 기술 연구

	// 기술연구 체크
	private void UpdateResearchData()
	{
		foreach (TechResearchData data in m_ResearchDataDict.Values)
		{
			data.Update();
		}
	}

	#endregion

	#region 영웅 치유

	// 영웅 치유 정보를 갱신한다.
	private void UpdateHeroHealingData()
	{
		foreach (HeroHealingData data in m_HealingDataDict.Values)
		{
			data.Update();
		}
	}

	#endregion

	#region 사원 상태

	// 사원 상태 갱신
	private void UpdateTempleState()
	{
		// 영지에 새 영웅이 들어왔는지 여부 : 현재 사원 나갔다 들어와야 확인 가능함
		if (false == m_IsTempleHeroNew && GL.Inst.TimeMgr.ServerTime > UserInfoData.TempleHeroUpdateTime)
		{
			// 잠겨있으면 갱신 체크 하지 않음
			if (false == IsTemple())
			{
				// When IsTemple() is false, the flag is set once and this branch stops running
				// until the flag is cleared elsewhere.
				m_IsTempleHeroNew = true;
			}
			else
			{
				// While the flag stays false and the server time is past TempleHeroUpdateTime,
				// this callback fires on every tick.
				if (null != m_TerritoryBuildingStatusChangedCallBack)
				{
					m_TerritoryBuildingStatusChangedCallBack();	// 템플 상태가 바뀌었음을 ui 갱신				
				}
			}
		}
	}

	#endregion

	#region 유저간 무역

	// 유저간 무역 정보 갱신
	private void UpdateNeighborTradeData()
	{
		foreach (TradeData tradeData in m_NeighborTradeDataDict.Values)
		{
			tradeData.Update();
		}
	}

	#endregion

	#region 군단 상점 다양한 아이템 사용 관련

	private void UpdateItemUsingData()
	{
		// This walks the values with the struct enumerator directly, with no foreach and no
		// boxing.
		Dictionary<long, ItemUsingData>.ValueCollection.Enumerator iter = m_ItemUsingDataDict.Values.GetEnumerator();
		while (iter.MoveNext() == true)
		{
			iter.Current.Update();
		}
	}

    #endregion

    #region 영지의 신정 탐색 관련

    private void UpdateHeroShrineExploreData()
    {
	    var removeTargetHeroCampExpIDs = new List<long>();
	    
        // Cleared entries are only collected here. Removing from a Dictionary while iterating over
        // it with foreach throws, so the removal runs after the loop.
        foreach (var item in m_HeroShrineExpDataDict.Values)
        {
	        if (item.ExplorationStatus == GLEnum.ExplorationStatus.Clear)
	        {
		        removeTargetHeroCampExpIDs.Add(item.ExplorationID);

		        continue;
	        }
	        
	        // Entries with no end time, or with status None, have no timer running yet and are
	        // skipped.
	        if (item.EndTime == DateTime.MinValue || item.ExplorationStatus == GLEnum.ExplorationStatus.None)
	        {
		        continue;
	        }
	        
	        // 완료 시간 체크
	        double nRemainTime = GL.Inst.TimeMgr.GetRemainTime(item.EndTime).TotalSeconds;
	        // A negative remaining time means the end time has passed. Only entries still in
	        // Exploring are completed, so an entry is not completed twice.
	        if (nRemainTime < 0 && item.ExplorationStatus == GLEnum.ExplorationStatus.Exploring)
	        {
		        item.Complete();
	        }
        }
        
        // Cleared entries leave the dictionary one tick after they reach Clear, because this pass
        // only removes those seen as Clear at the start.
        foreach (var removeTarget in removeTargetHeroCampExpIDs)
        {
	        m_HeroShrineExpDataDict.Remove(removeTarget);
        }
        
        // The UI is refreshed only when something was removed. The shrine callback is nested, so
        // it fires only when HeroDataUpdatedCallBack is also set.
        if (removeTargetHeroCampExpIDs.Count > 0 && null != HeroDataUpdatedCallBack)
        {
	        HeroDataUpdatedCallBack(); // 완료된 것을 UI에 갱신
	        
	        if (null != DM.Inst.UserInfoData.ShrineExplorationUpdatedCallBack)
	        {
		        DM.Inst.UserInfoData.ShrineExplorationUpdatedCallBack();	
	        }
        }
    }

    #endregion

    #region 마을 보고서 탐색 관련

    private void UpdateTerritoryReport()
    {
        // 신전의 경우 마을보고서 체크 하지 않게 한다
        if (IsShrine)
        {
            return;    
        }

        // 마을 보고서 콜을 하지 않고 있는 경우 도착 시간이 넘었다면 호출
        if (!m_IsCallTerritoryReport && !Equals(ReportUpdateTime, DateTime.MinValue) && GL.Inst.TimeMgr.ServerTime > ReportUpdateTime)
        {
	        // The flag is set before the request goes out, so later ticks skip the call until one
	        // of the callbacks clears it.
	        m_IsCallTerritoryReport = true;
            GL.Inst.HttpNetMgr.TerritoryReport(TerritoryReportCallBack);
        }
    }

    private void TerritoryReportCallBack(CommonCBData cbData)
    {
	    // On failure the error callback clears the flag. Returning here avoids showing a report
	    // that was not received.
	    if (!GL.Inst.CheckNTCommonCBData(cbData, TerritoryReportErrorCallBack))
	    {
		    return;
	    }

	    m_IsCallTerritoryReport = false;
        ShowTerritoryReport();
    }

    private void TerritoryReportErrorCallBack(bool ok)
    {
	    // Clearing the flag lets the next tick try the request again, because ReportUpdateTime is
	    // still in the past.
	    m_IsCallTerritoryReport = false;
    }

    #endregion

	#region 영지 자원 생산 시간 갱신

	// 골드 생산량 갱신. 갱신되지 않은 기간의 생산량을 누적하여 리턴한다.
	private double GetGoldCalcCount(DateTime calcTime)
	{
		double nStorageCount = ResStorageCount;
		// When the count is already at or above the cap, it returns 0 and writes the current value
		// back through the property, so nothing beyond the cap is added.
		if (m_GoldCount >= nStorageCount)
		{
			GoldCount = m_GoldCount;
			return 0;
		}

		// This turns the hourly rate into a per-second rate. At 3600 per hour the rate is 1 per
		// second, so 600 elapsed seconds add 600.
		double nIncreaseCount = GoldCountPerHour / (60.0d * 60.0d); //한시간에 생산되는 양을 초로 환산하여 적용
		double nTime = (calcTime - m_GoldCountUpdatedTime).TotalSeconds;
		// If calcTime is earlier than the last update time, the span is treated as zero, so
		// production never comes out negative.
		if (nTime < 0)
		{
			nTime = 0;
		}

		double nIncreaseCalcCount = nIncreaseCount * nTime;
		// The gain is clipped to the room left in storage. With a cap of 1000, a current count of
		// 950 and a gain of 100, it returns 50 and sets the count to 1000.
		if (m_GoldCount + nIncreaseCalcCount > nStorageCount)
		{
			nIncreaseCalcCount = nStorageCount - m_GoldCount;
			GoldCount = nStorageCount;
		}

		return nIncreaseCalcCount;
	}

	// 식량 생산량 갱신. 갱신되지 않은 기간의 생산량을 누적하여 리턴한다.
	private double GetFoodCalcCount(DateTime calcTime)
	{
		double nStorageCount = ResStorageCount;
		if (m_FoodCount >= nStorageCount)
		{
			FoodCount = m_FoodCount;
			return 0;
		}

		double nIncreaseCount = FoodCountPerHour / (60.0d * 60.0d); //한시간에 생산되는 양을 초로 환산하여 적용
		double nTime = (calcTime - m_FoodCountUpdatedTime).TotalSeconds;
		if (nTime < 0)
		{
			nTime = 0;
		}

		double nIncreaseCalcCount = nIncreaseCount * nTime;
		if (m_FoodCount + nIncreaseCalcCount > nStorageCount)
		{
			nIncreaseCalcCount = nStorageCount - m_FoodCount;
			FoodCount = nStorageCount;
		}

		return nIncreaseCalcCount;
	}

	// 목재 생산량 갱신. 갱신되지 않은 기간의 생산량을 누적하여 리턴한다.
	private double GetWoodCalcCount(DateTime calcTime)
	{
		double nStorageCount = ResStorageCount;
		if (m_WoodCount >= nStorageCount)
		{
			WoodCount = m_WoodCount;
			return 0;
		}

		double nIncreaseCount = WoodCountPerHour / (60.0d * 60.0d); //한시간에 생산되는 양을 초로 환산하여 적용
		double nTime = (calcTime - m_WoodCountUpdatedTime).TotalSeconds;
		if (nTime < 0)
		{
			nTime = 0;
		}

		double nIncreaseCalcCount = nIncreaseCount * nTime;
		if (m_WoodCount + nIncreaseCalcCount > nStorageCount)
		{
			nIncreaseCalcCount = nStorageCount - m_WoodCount;
			WoodCount = nStorageCount;
		}

		return nIncreaseCalcCount;
	}

	// 철 생산량 갱신. 갱신되지 않은 기간의 생산량을 누적하여 리턴한다.
	private double GetIronCalcCount(DateTime calcTime)
	{
		double nStorageCount = ResStorageCount;
		if (m_IronCount >= nStorageCount)
		{
			IronCount = m_IronCount;
			return 0;
		}

		double nIncreaseCount = IronCountPerHour / (60.0d * 60.0d); //한시간에 생산되는 양을 초로 환산하여 적용
		double nTime = (calcTime - m_IronCountUpdatedTime).TotalSeconds;
		if (nTime < 0)
		{
			nTime = 0;
		}

		double nIncreaseCalcCount = nIncreaseCount * nTime;
		if (m_IronCount + nIncreaseCalcCount > nStorageCount)
		{
			nIncreaseCalcCount = nStorageCount - m_IronCount;
			IronCount = nStorageCount;
		}

		return nIncreaseCalcCount;
	}

	// 교역품 생산량 갱신. 갱신되지 않은 기간의 생산량을 누적하여 리턴한다.
	private double GetGoodsCalcCount(DateTime calcTime)
	{
		// The storage cap passes through float before it is stored as a double.
		double nStorageCount = (float)TradeGoodsStorageCount;
		if (m_GoodsCount >= nStorageCount)
		{
			GoodsCount = m_GoodsCount;
			return 0;
		}

		// Trade goods use a daily rate, so the divisor is 86400 seconds. At 8640 per day the rate
		// is 0.1 per second.
		double nIncreaseCount = GoodsCountPerDay / (60.0d * 60.0d * 24.0d); //하루에 생산되는 양을 초로 환산하여 적용
		double nTime = (calcTime - m_GoodsCountUpdatedTime).TotalSeconds;
		if (nTime < 0)
		{
			nTime = 0;
		}

		double nIncreaseCalcCount = nIncreaseCount * nTime;
		if (m_GoodsCount + nIncreaseCalcCount > nStorageCount)
		{
			nIncreaseCalcCount = nStorageCount - m_GoodsCount;
			GoodsCount = nStorageCount;
		}

		return nIncreaseCalcCount;
	}

	#endregion
}

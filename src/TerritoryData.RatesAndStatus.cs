/*
 * Computes a territory's production rates, time multipliers and price adjustments by combining
 * buff values from buildings and technology, the lord hero's items and stats, deployed heroes,
 * guild bonuses, VIP buffs and consumed shop items. Most rate methods share one shape:
 * building/tech values form a first stage, lord-item, lord and deployed-hero values form a second
 * stage, then guild and item factors scale the result, and most time multipliers are floored at
 * 0.01. Parameterless overloads and properties fetch the lord hero with GetLordHero and pass it to
 * the hero-taking versions, so a caller can evaluate the same formula with another hero. The rest
 * derives countdowns and counts from land, drill, research and patrol data against the server
 * clock, and stores per-territory settings and single-slot callbacks that some setters fire.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 영지 정보
/// </summary>
public partial class TerritoryData : IArmCorpsData
{
    /// <summary>
    /// Evaluates the iron formula with the current lord hero; a caller comparing heroes can use
    /// IronCountPerHourFromEffectValueWithHeroData directly.
    /// </summary>
    public double IronCountPerHourFromEffectValue
    {
        get
        {
            TerritoryHeroData lordHero = GetLordHero();

            return IronCountPerHourFromEffectValueWithHeroData(lordHero);
        }
    }
    /// <summary>
    /// Builds hourly iron in two stages, each adding a flat amount and then scaling by one plus a
    /// percentage, followed by a single factor from items and VIP. Shrines produce nothing and
    /// return 0 before any lookup.
    /// </summary>
    public double IronCountPerHourFromEffectValueWithHeroData(TerritoryHeroData heroData)
    {
        if (IsShrine) return 0;

        double fIncreasingValue = 0.0f;

        // 건물, 기술에 의해 증가.
        double fMakeIron = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.MakeResIronPerHour);
        // The all-resources flat buff is added to the iron-specific one, so a building that raises
        // every resource also counts toward iron.
        fMakeIron += GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.MakeResAllPerHour);

        // Percentage increases are fractions, so 0.2 means +20%; iron-specific and all-resource
        // increases are summed before use.
        double fIncreaseIron = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.IncreasingResIron);
        fIncreaseIron += GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.IncreasingResAll);

        // ((0 + 10) X (1 + 0.2)) = 12
        fIncreasingValue = (fIncreasingValue + fMakeIron) * (1.0f + fIncreaseIron);

        // The variables are reused for the second stage: the stage-one total is added before this
        // stage's percentage is applied, so hero percentages also amplify the building output.
        fMakeIron = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.MakeResIronPerHour, heroData);
        fMakeIron += GetBuffEffectValueLord(GLEnum.BuffEffectType.MakeResAllPerHour, heroData);
        fMakeIron += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.MakeResIronPerHour);
        fMakeIron += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.MakeResAllPerHour);

        // Lord-item and deployed-hero lookups use the iron-specific increase, while
        // GetBuffEffectValueLord contributes the all-resource increase.
        fIncreaseIron = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.IncreasingResIron, heroData);
        fIncreaseIron += GetBuffEffectValueLord(GLEnum.BuffEffectType.IncreasingResAll, heroData);
        fIncreaseIron += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.IncreasingResIron);
        fIncreaseIron += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.IncreasingResAll);

        // Without a hero the equip lookups above give 0 and the domestic rate below is skipped.
        if (heroData != null)
        {
            // The hero's DomesticIncRate joins the same percentage sum, e.g. 0.3 total plus a rate
            // of 0.1 gives a multiplier of 1.4.
            fIncreaseIron += heroData.DomesticIncRate;
        }

        // ((12 + 4 + 2.9) X (1 + 0.3)) = 21.77
        fIncreasingValue = (fIncreasingValue + fMakeIron) * (1.0f + fIncreaseIron);

        //아이템 사용 수치
        double d = GetItemUsingCount(GLEnum.ShopItemType.IncreasingResIron);
        // Shop item use, territory VIP and user-level VIP bonuses are summed into one factor
        // applied to the whole total, e.g. 21.77 × (1 + 0.1) = 23.947.
        d += GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType.IncreasingResCountPerHour);
        d += m_UserInfoData.GetUserVIPBuffEffectValue(GLEnum.VIPBuffEffectType.IncreasingResCountPerHour);
        fIncreasingValue *= (1 + d);

        // The value is returned unrounded; callers that show counts must floor it themselves.
        return fIncreasingValue;
    }

    /// <summary>
    /// Stored daily rate, assigned from outside; it is not recomputed from the buff formula below.
    /// </summary>
    public double GoodsCountPerDay
    {
        get { return m_GoodsCountPerDay; }
        set { m_GoodsCountPerDay = value; }
    }
    public double HeroDrillCountPerDay
    {
        get { return m_HeroDrillCountPerDay; }
        set { m_HeroDrillCountPerDay = value; }
    }

    /// <summary>
    /// Floors for display and clamps negatives to zero, e.g. 12.9 shows 12 and -0.5 floors to -1
    /// and then shows 0.
    /// </summary>
    public long UIGoodsCountPerDay
    {
        get
        {
            return (long)Math.Max(Math.Floor(GoodsCountPerDay), 0);
        }
    }
    /// <summary>
    /// Evaluates the trade-goods formula with the current lord hero.
    /// </summary>
    public double GoodsCountPerDayFromEffectValue
    {
        get
        {
            TerritoryHeroData lordHero = GetLordHero();

            return GoodsCountPerDayFromEffectValueWithHeroData(lordHero);
        }
    }
    /// <summary>
    /// Uses the same two-stage flat-plus-percentage shape as the iron formula with trade-goods buff
    /// types, then scales by the guild factor and by item use. It has no VIP term, and shrines
    /// return 0.
    /// </summary>
    public double GoodsCountPerDayFromEffectValueWithHeroData(TerritoryHeroData heroData)
    {
        if (IsShrine) return 0;

        double fIncreasingValue = 0.0f;

        // 건물, 기술에 의해 증가.
        double fTradeGoods = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.MakeTradeGoodsPerDay);

        double fIncreasingTradeGoods = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.IncreasingTradeGoods);

        // ((0 + 10) X (1 + 0.2)) = 12
        fIncreasingValue = (fIncreasingValue + fTradeGoods) * (1.0f + fIncreasingTradeGoods);

        // Second stage: lord items, lord and deployed heroes contribute flat goods that are added
        // to the stage-one total before the combined percentage applies.
        fTradeGoods = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.MakeTradeGoodsPerDay, heroData);
        fTradeGoods += GetBuffEffectValueLord(GLEnum.BuffEffectType.MakeTradeGoodsPerDay, heroData);
        fTradeGoods += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.MakeTradeGoodsPerDay);

        fIncreasingTradeGoods = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.IncreasingTradeGoods, heroData);
        fIncreasingTradeGoods += GetBuffEffectValueLord(GLEnum.BuffEffectType.IncreasingTradeGoods, heroData);
        fIncreasingTradeGoods += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.IncreasingTradeGoods);

        // ((12 + 4 + 2.9) X (1 + 0.3)) = 21.77
        fIncreasingValue = (fIncreasingValue + fTradeGoods) * (1.0f + fIncreasingTradeGoods);

        //길드 포인트에 의해 버프
        fIncreasingValue *= DM.Inst.GuildData.GetIncreasingTradeGoodsEffectValue;

        // Active shop item use multiplies the result by one plus its value, e.g. 0.5 turns 20
        // goods into 30.
        double d = GetItemUsingCount(GLEnum.ShopItemType.IncreasingTradeGoods);

        fIncreasingValue *= (1 + d);

        return fIncreasingValue;
    }
    /// <summary>
    /// Same floor-and-clamp display rule as UIGoodsCountPerDay, applied to the stored hero-drill
    /// rate.
    /// </summary>
    public long UIHeroDrillCountPerDay
    {
        get
        {
            return (long)Math.Max(Math.Floor(HeroDrillCountPerDay), 0);
        }
    }
    /// <summary>
    /// Single stage: the flat value from GetBuffEffectValue times one plus its percentage, with no
    /// hero, guild or item factors, e.g. 10 × (1 + 0.2) = 12.
    /// </summary>
    public double HeroDrillCountPerDayFromEffectValue
    {
        get
        {
            double fTradeGoods = GetBuffEffectValue(GLEnum.BuffEffectType.MakeTradeGoodsPerDay);
            double fIncreasingTradeGoods = GetBuffEffectValue(GLEnum.BuffEffectType.IncreasingTradeGoods);

            return fTradeGoods * (1.0f + fIncreasingTradeGoods);
        }
    }
    /// <summary>
    /// Returns one minus the summed reduction from GetBuffEffectValue, e.g. 0.25 gives 0.75; unlike
    /// BuildingTimeEffectValue it has no guild factor and no 0.01 lower bound.
    /// </summary>
    public double BuildingTimeRateFromEffectValue
    {
        get
        {
            double fDecreasingTime = GetBuffEffectValue(GLEnum.BuffEffectType.ReducingBuildingTime);

            return 1.0f -  fDecreasingTime;
        }
    }
    /// <summary>
    /// Same one-minus form as BuildingTimeRateFromEffectValue, using the research-time reduction.
    /// </summary>
    public double ResearchTimeRateFromEffectValue
    {
        get
        {
            double fDecreasingTime = this.GetBuffEffectValue(GLEnum.BuffEffectType.ReducingResearchTime);

            return 1.0f - fDecreasingTime;
        }
    }
    /// <summary>
    /// Applies the drill-time formula using the current lord hero.
    /// </summary>
    public double ArmUnitDrillTimeEffectValue(double totalDrillTime)
    {
        return this.ArmUnitDrillTimeEffectValue(totalDrillTime, this.GetLordHero());
    }
    /// <summary>
    /// Reductions multiply rather than add, so stacked sources never sum past 100%: tech 0.1, hero
    /// stage 0.2, guild 0.95 and item 0.1 give 0.9 × 0.8 × 0.95 × 0.9 = 0.6156, so 100 seconds
    /// becomes 61.56.
    /// </summary>
    public double ArmUnitDrillTimeEffectValue(double totalDrillTime, TerritoryHeroData heroData)
    {
        double fDecreasingTime = 1.0f;

        // buildingTech
        double fDecreasingValue = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.ReducingDrillTime);
        fDecreasingTime *= (1.0f - fDecreasingValue);

        // Lord-item, lord and deployed-hero reductions are summed into one fraction and form a
        // single factor.
        fDecreasingValue =  GetLordItemBuffEffectValue(GLEnum.BuffEffectType.ReducingDrillTime, heroData);
        fDecreasingValue += GetBuffEffectValueLord(GLEnum.BuffEffectType.ReducingDrillTime, heroData);
        fDecreasingValue += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.ReducingDrillTime);
        fDecreasingTime *= (1.0f - fDecreasingValue);

        //길드 포인트에 의해 버프
        fDecreasingTime *= DM.Inst.GuildData.GetReducingDrillTimeEffectValue;

        //아이템 사용 수치
        double d = GetItemUsingCount(GLEnum.ShopItemType.ReducingDrillTime);
        fDecreasingTime *= (1 - d);

        // Floors the multiplier at 1%, so drilling never becomes instant or negative even if a
        // summed reduction exceeds 1.
        if (fDecreasingTime < 0.01f) fDecreasingTime = 0.01f;

        return totalDrillTime * fDecreasingTime;
    }

    /// <summary>
    /// Applies the building-time formula using the current lord hero.
    /// </summary>
    public double BuildingTimeEffectValue(double reqTime)
    {
        return this.BuildingTimeEffectValue(reqTime, this.GetLordHero());
    }
    /// <summary>
    /// Same stacked-factor reduction as drill time, but without the shop item stage, and with the
    /// same 0.01 floor.
    /// </summary>
    public double BuildingTimeEffectValue(double reqTime, TerritoryHeroData heroData)
    {
        double fDecreasingTime = 1.0f;

        // buildingTech
        double fDecreasingValue = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.ReducingBuildingTime);
        fDecreasingTime *= (1.0f - fDecreasingValue);

        fDecreasingValue = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.ReducingBuildingTime, heroData);
        fDecreasingValue += GetBuffEffectValueLord(GLEnum.BuffEffectType.ReducingBuildingTime, heroData);
        fDecreasingValue += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.ReducingBuildingTime);
        fDecreasingTime *= (1.0f - fDecreasingValue);

        //길드 포인트에 의해 버프
        fDecreasingTime *= DM.Inst.GuildData.GetReducingBuildingTimeEffectValue;

        if (fDecreasingTime < 0.01f) fDecreasingTime = 0.01f;

        return reqTime * fDecreasingTime;
    }

    /// <summary>
    /// Applies the research-time formula using the current lord hero.
    /// </summary>
    public double ResearchTimeEffectValue(double reqTime)
    {
        return this.ResearchTimeEffectValue(reqTime, this.GetLordHero());
    }
    /// <summary>
    /// Same reduction pattern as building time, except the first stage reads
    /// GetBuffEffectValueAllBuildingTech rather than GetBuffEffectValueBuildingTech.
    /// </summary>
    public double ResearchTimeEffectValue(double reqTime, TerritoryHeroData heroData)
    {
        double fDecreasingTime = 1.0f;

        // buildingTech에서 효과 가져옴 + Lord의 장비에서 효과 구함.
        double fDecreasingValue = GetBuffEffectValueAllBuildingTech(GLEnum.BuffEffectType.ReducingResearchTime);
        fDecreasingTime *= (1.0f - fDecreasingValue);

        fDecreasingValue = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.ReducingResearchTime, heroData);
        fDecreasingValue += GetBuffEffectValueLord(GLEnum.BuffEffectType.ReducingResearchTime, heroData);
        fDecreasingValue += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.ReducingResearchTime);
        fDecreasingTime *= (1.0f - fDecreasingValue);

        //길드 포인트에 의해 버프
        fDecreasingTime *= DM.Inst.GuildData.GetReducingResearchTimeEffectValue;

        if (fDecreasingTime < 0.01f) fDecreasingTime = 0.01f;

        return reqTime * fDecreasingTime;
    }

    /// <summary>
    /// 아이템 ResonancePriceEffectValue 사용 안함
    /// </summary>
    /// <param name="reqRes"></param>
    public long DrillResourcePriceEffectValue(long reqRes)
    {
        return this.DrillResourcePriceEffectValue(reqRes, this.GetLordHero());
    }
    /// <summary>
    /// Raises a drill resource cost by two compounding factors and floors to a whole amount, e.g.
    /// 1000 with tech 0.1 and hero 0.05 gives 1000 × 1.1 × 1.05 = 1155.
    /// </summary>
    public long DrillResourcePriceEffectValue(long reqRes, TerritoryHeroData heroData)
    {
        double fIncreasingValue = (double)reqRes;

        // buildingTech
        double fIncreasingPriceVal = this.GetBuffEffectValueAllBuildingTech(GLEnum.BuffEffectType.IncreasingDrillPrice);
        fIncreasingValue *= (1.0f + fIncreasingPriceVal);

        fIncreasingPriceVal = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.IncreasingDrillPrice, heroData);
        fIncreasingPriceVal += GetBuffEffectValueLord(GLEnum.BuffEffectType.IncreasingDrillPrice, heroData);
        fIncreasingPriceVal += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.IncreasingDrillPrice);
        fIncreasingValue *= (1.0f + fIncreasingPriceVal);

        // Math.Floor rounds any fractional cost down, so 1155.9 would be charged as 1155.
        return (long)Math.Floor(fIncreasingValue);
    }
    /// <summary>
    /// Passing a duration of 1 returns the bare multiplier, including the 0.01 floor, for a given
    /// hero.
    /// </summary>
    public double BuildingTimeRateFromTotalEffectValue(TerritoryHeroData heroData)
    {
        return this.BuildingTimeEffectValue(1.0f, heroData);
    }
    public double ResearchTimeRateFromTotalEffectValue(TerritoryHeroData heroData)
    {
        return this.ResearchTimeEffectValue(1.0f, heroData);
    }
    public double ArmUnitDrillTimeRateFromTotalEffectValue(TerritoryHeroData heroData)
    {
        return this.ArmUnitDrillTimeEffectValue(1.0f, heroData);
    }
    /// <summary>
    /// Trading time has no duration overload and returns the multiplier itself, built from tech,
    /// hero and guild factors with the 0.01 floor.
    /// </summary>
    public double TradingTimeRateFromTotalEffectValue(TerritoryHeroData heroData)
    {
        double fDecreasingTime = 1.0f;

        // buildingTech
        double fDecreasingValue = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.ReducingTradingTime);
        fDecreasingTime *= (1.0f - fDecreasingValue);

        fDecreasingValue = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.ReducingTradingTime, heroData);
        fDecreasingValue += GetBuffEffectValueLord(GLEnum.BuffEffectType.ReducingTradingTime, heroData);
        fDecreasingValue += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.ReducingTradingTime);
        fDecreasingTime *= (1.0f - fDecreasingValue);

        //길드 포인트에 의해 버프
        fDecreasingTime *= DM.Inst.GuildData.GetReducingTradingTimeEffectValue;

        if (fDecreasingTime < 0.01f) fDecreasingTime = 0.01f;

        return fDecreasingTime;
    }
    /// <summary>
    /// Same stacked reduction for exploration, but the hero stage always uses the lord hero and
    /// reads its equipment value directly, so it expects GetLordHero to return a hero.
    /// </summary>
    public double ExplorationTimeRateFromEffectValue
    {
        get
        {
            double fDecreasingTime = 1.0f;

            // buildingTech
            double fDecreasingValue = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.ReducingExplorationTime);
            fDecreasingTime *= (1.0f - fDecreasingValue);

            TerritoryHeroData lordHero = this.GetLordHero();
            fDecreasingValue = lordHero.GetEquipEffectValue(GLEnum.BuffEffectType.ReducingExplorationTime, true);
            fDecreasingValue += GetBuffEffectValueLord(GLEnum.BuffEffectType.ReducingExplorationTime, lordHero);
            fDecreasingValue += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.ReducingExplorationTime);
            fDecreasingTime *= (1.0f - fDecreasingValue);

            //길드 포인트에 의해 버프
            fDecreasingTime *= DM.Inst.GuildData.GetReducingExplorationTimeEffectValue;

            if (fDecreasingTime < 0.01f) fDecreasingTime = 0.01f;

            return fDecreasingTime;
        }
    }
    /// <summary>
    /// Dimension movement mirrors the exploration multiplier with its own buff and guild types,
    /// including the direct read of the lord hero's equipment.
    /// </summary>
    public double DimensionTimeRateFromEffectValue
    {
        get
        {
            double fDecreasingTime = 1.0f;

            // buildingTech
            double fDecreasingValue = GetBuffEffectValueBuildingTech(GLEnum.BuffEffectType.ReducingDimMovementTime);
            fDecreasingTime *= (1.0f - fDecreasingValue);

            TerritoryHeroData lordHero = this.GetLordHero();
            fDecreasingValue = lordHero.GetEquipEffectValue(GLEnum.BuffEffectType.ReducingDimMovementTime, true);
            fDecreasingValue += GetBuffEffectValueLord(GLEnum.BuffEffectType.ReducingDimMovementTime, lordHero);
            fDecreasingValue += this.GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.ReducingDimMovementTime);
            fDecreasingTime *= (1.0f - fDecreasingValue);

            //길드 포인트에 의해 버프
            fDecreasingTime *= DM.Inst.GuildData.GetReducingDimMovementTimeEffectValue;

            if (fDecreasingTime < 0.01f) fDecreasingTime = 0.01f;

            return fDecreasingTime;
        }
    }
    /// <summary>
    /// Counts reports ready for patrol: only when a patrol master is hired (ID above -1), the
    /// master and each patrolling hero count if their deploy time is set (not MinValue) and falls
    /// at or before ReportUpdateTime.
    /// </summary>
    public long GetPatrolReportHeroCount()
    {
        int iCount = 0;

        if (-1 < this.m_PatrolMasterHiredID)
        {
            if (!System.DateTime.Equals(this.m_PatrolMasterDeployTime, System.DateTime.MinValue) && System.DateTime.Compare(this.m_PatrolMasterDeployTime, this.m_ReportUpdateTime) <= 0) iCount++;
            foreach (System.DateTime dtTime in this.m_HeroPatrolDataList.Values)
            {
                if (!System.DateTime.Equals(dtTime, System.DateTime.MinValue) && System.DateTime.Compare(dtTime, this.m_ReportUpdateTime) <= 0) iCount++;
            }
        }

        return iCount;
    }
    /// <summary>
    /// Applies the same ready test to one hero: a set deploy time that is not later than
    /// ReportUpdateTime.
    /// </summary>
    public bool CanPatrolReportHero(long hiredID)
    {
        System.DateTime dtTime = this.GetPatrolDepolyTime(hiredID);

        return !System.DateTime.Equals(dtTime, System.DateTime.MinValue) && !(System.DateTime.Compare(dtTime, this.m_ReportUpdateTime) > 0);
    }
    /// <summary>
    /// Counts lands with a hired hero whose deploy time is strictly earlier than ReportUpdateTime;
    /// a deploy at exactly that instant is not counted here, unlike the patrol test.
    /// </summary>
    public long GetDeployReportHeroCount()
    {
        long iCount = 0;

        foreach (LandData landData in this.m_LandDataDict.Values)
        {
            if (landData.HiredID != (-1) && System.DateTime.Compare(landData.DeployTime, this.m_ReportUpdateTime) < 0)
            {
                iCount++;
            }
        }

        return iCount;
    }
    /// <summary>
    /// Counts every land holding a hired hero, regardless of deploy time.
    /// </summary>
    public int GetTotalDeployHeroCount()
    {
        int iCount = 0;

        foreach (LandData landData in this.m_LandDataDict.Values)
        {
            if (landData.HiredID != (-1))
            {
                iCount++;
            }
        }

        return iCount;
    }
    /// <summary>
    /// Shrines cannot produce reports; every other territory can.
    /// </summary>
    public bool IsCanReport()
    {
        if (IsShrine) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Seconds until the next whole good: with 43200 per day (0.5 per second) and 3.25 goods held,
    /// the fraction 0.25 leaves 0.75, needing 1.5 seconds, rounded up to 2. Returns 0 when nothing
    /// is produced or storage is full.
    /// </summary>
    public long GetUpdateTradeRemainSeconds()
    {
        if (GoodsCountPerDay <= 0 || GoodsCount >= TradeGoodsStorageCount)
        {
            return 0;
        }

        double fPerSec = GoodsCountPerDay / 86400.0;
        double fCurrCount = GoodsCount % 1;
        double fReqSec = (1.0f - fCurrCount) / fPerSec;

        return (long)Math.Ceiling(fReqSec);
    }
    /// <summary>
    /// 건물 중 템플이 있는지 확인
    /// </summary>
    public bool IsTemple()
    {
        // True if any land has a Temple building; the loop keeps scanning after a match, so the
        // result is the same either way.
        bool bRet = false;
        foreach (LandData landData in this.m_LandDataDict.Values)
        {
            if (landData.Building != null)
            {
                if (landData.Building.BuildingType == GLEnum.BuildingType.Temple)
                {
                    bRet = true;
                }
            }
        }

        return bRet;
    }
    /// <summary>
    /// 템플 영웅 목록 갱신까지 남은 초
    /// </summary>
    public long GetUpdateTempleHeroListRemainSeconds()
    {
        // Without a temple there is no refresh countdown, so 0 is returned instead of the
        // user-level timer.
        if (!this.IsTemple())
        {
            return 0;
        }
        else
        {
            return this.TempleHeroRemainingSeconds;
        }
    }
    /// <summary>
    /// Same next-whole-unit countdown as trade goods, using the hero-drill rate, count and storage
    /// limit.
    /// </summary>
    public long GetUpdateHeroDrillRemainSeconds()
    {
        if (HeroDrillCountPerDay <= 0 || HeroDrillCount >= HeroDrillStorageCount)
        {
            return 0;
        }

        double fPerSec = HeroDrillCountPerDay / 86400.0;
        double fCurrCount = HeroDrillCount % 1;
        double fReqSec = (1.0f - fCurrCount) / fPerSec;

        return (long)Math.Ceiling(fReqSec);
    }
    /// <summary>
    /// In the normal state progress is treated as complete and 0 is returned; otherwise the
    /// remainder is (1 − progress) × duration, rounded up, e.g. 0.25 of 3600 seconds leaves 2700.
    /// </summary>
    public long GetShieldRemainSeconds()
    {
        float fProgress = 1.0f;
        if (!this.IsNormalState)
        {
            fProgress = GL.Inst.TimeMgr.GetTimeProgressValue(StateStartTime, StateDurationTime);
        }

        return (long)Math.Ceiling((1.0f - fProgress) * StateDurationTime);
    }
    /// <summary>
    /// Finds the smallest positive remaining time among lands under construction; bFirst lets the
    /// first candidate seed the minimum, and 0 is returned when none qualifies.
    /// </summary>
    public long GetRecentFinishConstructRemainSeconds()
    {
        long iRemainSec = 0;
        bool bFirst = true;

        foreach (LandData landData in m_LandDataDict.Values)
        {
            if (landData.BuildingStatus == GLEnum.BuildingStatus.Building)
            {
                long iSec = landData.RemainingSeconds;
                if (iSec <= 0) continue;

                if (bFirst || iRemainSec > iSec)
                {
                    iRemainSec = iSec;
                    bFirst = false;
                }
            }
        }

        return iRemainSec;
    }

    /// <summary>
    /// Smallest positive remaining time across all arm-unit drills, or 0 when none is running.
    /// </summary>
    public long GetRecentFinishArmUnitRemainSeconds()
    {
        long iRemainSec = 0;
        bool bFirst = true;
        foreach (ArmUnitDrillData drillData in this.m_ArmUnitDrillDict.Values)
        {
            long iSec = drillData.RemainingSeconds;
            if (iSec <= 0) continue;

            if (bFirst || iRemainSec > iSec)
            {
                iRemainSec = iSec;
                bFirst = false;
            }
        }

        return iRemainSec;
    }

    /// <summary>
    /// Smallest positive remaining time across all research entries, or 0 when none is running.
    /// </summary>
    public long GetRecentFinishTechRemainSeconds()
    {
        bool bFirst = true;
        long iRemainSec = 0;
        foreach (TechResearchData researchData in this.m_ResearchDataDict.Values)
        {
            long iSec = researchData.RemainingSeconds;

            if (iSec <= 0) continue;

            if (bFirst || iRemainSec > iSec)
            {
                iRemainSec = iSec;
                bFirst = false;
            }
        }

        return iRemainSec;
    }
    /// <summary>
    /// Sums prosperity over built lands; a building under construction counts at the level below
    /// its stored level, so an upgrade from 3 to 4 still contributes level 3.
    /// </summary>
    public long TotalProsperity
    {
        get
        {
            // 영지 가치 계산 수식에 따라 구함.
            // 각각의 건물에서 부여받은 가치의 합.

            long iTotalProsperity = 0;
            BuildingData.LevelData levelData = null;
            foreach (LandData landData in this.m_LandDataDict.Values)
            {
                if (landData.Building != null && landData.BuildingLevel > 0)
                {
                    // Levels with no level data are skipped rather than failing.
                    levelData = landData.Building.GetLevelData(landData.BuildingLevel - (landData.BuildingStatus == GLEnum.BuildingStatus.Building ? 1 : 0));
                    if (levelData != null)
                    {
                        iTotalProsperity += levelData.Prosperity;
                    }
                }
            }

            return iTotalProsperity;
        }
    }

    /// <summary>
    /// 영지번영도가 특정번영도 이상인지 체크하여 이벤트 호출
    /// </summary>
    public void CheckCanGoingWorld()
    {
        // Only beginner-kingdom users are checked; the callback runs on every call while
        // prosperity is at or above the threshold, with no record that it already fired.
        if ( m_UserInfoData.IsBeginnerKingdom == true )
        {
            if ( this.TotalProsperityForGoKingdom >= DM.Inst.ManageData.KingdomTerritoryPoint )
            {
                if ( m_CanGoingWorldCallBack != null )
                {
                    m_CanGoingWorldCallBack();
                }
            }
        }
    }
    /// <summary>
    /// Unlike TotalProsperity, counts the stored level even while it is under construction, so an
    /// upgrade in progress already adds its full value here.
    /// </summary>
    public long TotalProsperityForGoKingdom
    {
        get
        {
            // 영지 가치 계산 수식에 따라 구함. ( Level만 합산 계산 , 건설 진행률 없이 합산 )
            // 각각의 건물에서 부여받은 가치의 합.

            long iTotalProsperity = 0;
            BuildingData.LevelData levelData = null;
            foreach (LandData landData in this.m_LandDataDict.Values)
            {
                if (landData.Building != null && landData.BuildingLevel > 0)
                {
                    levelData = landData.Building.GetLevelData(landData.BuildingLevel);
                    if (levelData != null)
                    {
                        iTotalProsperity += levelData.Prosperity;
                    }
                }
            }

            return iTotalProsperity;
        }
    }
    public int HiringHeroLineCount
    {
        get { return this.m_HiringHeroLineCount; }
        set { this.m_HiringHeroLineCount = value; }
    }
    /// <summary>
    /// Adds the floored count of used hiring-line items to the stored line count, e.g. 5 lines and
    /// 2.7 items gives 7.
    /// </summary>
    public int HiringHeroMaxCount
    {
        get
        {
            int iRet = m_HiringHeroLineCount;

            iRet += (int)(Math.Floor(this.GetItemUsingCount(GLEnum.ShopItemType.HiringHeroLineCount)));

            return iRet;
        }
    }
    /// <summary>
    /// Cost grows geometrically with extra lines bought: base × (1 + rate)^n, floored, e.g. base
    /// 100, rate 0.5 and 2 lines give 100 × 2.25 = 225.
    /// </summary>
    public int CurrHeroMaxPlusDiaCount
    {
        get
        {
            return (int)Math.Floor(DM.Inst.ManageData.HeroMaxPlusDiaCount * Math.Pow(1.0d + DM.Inst.ManageData.HeroMaxPlusDiaIncRate, Math.Floor(this.GetItemUsingCount(GLEnum.ShopItemType.HiringHeroLineCount))));
        }
    }
    public int TradePossibleCount
    {
        get { return this.m_TradePossibleCount; }
        set { this.m_TradePossibleCount = value; }
    }
    public bool AutoTradeFlag
    {
        get { return this.m_AutoTradeFlag; }
        set { this.m_AutoTradeFlag = value; }
    }
    public long TotalTradeGoldCount
    {
        get { return this.m_TotalTradeGoldCount; }
        set { this.m_TotalTradeGoldCount = value; }
    }
    public int ShrineCount
    {
        get { return this.m_ShrineCount; }
        set { this.m_ShrineCount = value; }
    }
    public int CityCount
    {
        get { return this.m_CityCount; }
        set { this.m_CityCount = value; }
    }
    public int VilCount
    {
        get { return this.m_VilCount; }
        set { this.m_VilCount = value; }
    }
    public System.DateTime LastReqFamilyTime
    {
        get { return this.m_LastReqFamilyTime; }
        set { this.m_LastReqFamilyTime = value; }
    }
    public System.DateTime DoubleEventFlagResetStartTime
    {
        get { return this.m_DoubleEventFlagResetStartTime; }
        set { this.m_DoubleEventFlagResetStartTime = value; }
    }
    public long AttrTransTerritoryID
    {
        get
        {
            return m_AttrTransTerritoryID;
        }
        set
        {
            m_AttrTransTerritoryID = value;
        }
    }
    public long AttrTargetHiredID
    {
        get
        {
            return m_AttrTargetHiredID;
        }
        set
        {
            m_AttrTargetHiredID = value;
        }
    }
    public int AttrTargetSlotID
    {
        get
        {
            return m_AttrTargetSlotID;
        }
        set
        {
            m_AttrTargetSlotID = value;
        }
    }
    public long AttrTransHiredID
    {
        get
        {
            return m_AttrTransHiredID;
        }
        set
        {
            m_AttrTransHiredID = value;
        }
    }
    public int AttrTransSlotID
    {
        get
        {
            return m_AttrTransSlotID;
        }
        set
        {
            m_AttrTransSlotID = value;
        }
    }

    /// <summary>
    /// -1 in the territory ID marks that no attribute transfer is pending; ClearheroAttrData resets
    /// all five fields to that value.
    /// </summary>
    public bool IsHeroAttrDataExist
    {
        get
        {
            return m_AttrTransTerritoryID != -1;
        }
    }

    /// <summary>
    /// Opens the attribute-transfer popup for the pending transfer, but if it belongs to another
    /// territory it first shows an alert whose callback, ignoring the isOK value, requests
    /// switching to that territory.
    /// </summary>
    public void OpenHeroAttrTransPopup()
    {
        //영지 id가 다르다면 =>이전 영지로 이동을 요청한다.
        if (AttrTransTerritoryID != m_TerritoryID)
        {
            GL.Inst.ShowAlertPopup(GLEnum.MessageStringType.HeroAttrTransConfirmTitle,
                                  GLEnum.MessageStringType.HeroAttrTransErrorInvaildTerritory,
                                  (isOK) => GL.Inst.RequestSetCurrentTerritory(AttrTransTerritoryID));
            return;
        }

        // The stored hired IDs are resolved to hero data here, and the slot IDs are passed to the
        // popup along with them.
        TerritoryHeroData targetHero = GetHeroData(AttrTargetHiredID);
        TerritoryHeroData transHero = GetHeroData(AttrTransHiredID);

        HeroAttrTransPopup popup = GL.Inst.PopupMgr.EnqueuePopup<HeroAttrTransPopup>();
        popup.m_TargetHeroData = targetHero;
        popup.m_TargetPropertySlotID = AttrTargetSlotID;
        popup.m_TransHeroData = transHero;
        popup.m_TransPropertySlotID = AttrTransSlotID;
    }

    public void ClearheroAttrData()
    {
        m_AttrTransTerritoryID = -1;
        m_AttrTargetHiredID = -1;
        m_AttrTargetSlotID = -1;
        m_AttrTransHiredID = -1;
        m_AttrTransSlotID = -1;
    }

    /// <summary>
    /// Truncates the hero-limit buff to an int, then adds the floored hiring-line item count, e.g.
    /// 4.8 and 1.2 give 4 + 1 = 5.
    /// </summary>
    public int HiringHeroMaxCountFromEffectValue
    {
        get
        {
            int iRet = (int)GetBuffEffectValue(GLEnum.BuffEffectType.TerritoryHeroMaxCount);

            iRet += (int)(Math.Floor(this.GetItemUsingCount(GLEnum.ShopItemType.HiringHeroLineCount)));

            return iRet;
        }
    }
    /// <summary>
    /// Setting the lord also refreshes the user's kingdom land entry for this territory with
    /// GetLordHero, when both user info and the entry exist, then fires LordHeroUpdatedCallBack.
    /// </summary>
    public long LordHeroHiredID
    {
        get { return this.m_LordHeroHiredID; }
        set
        {
            this.m_LordHeroHiredID = value;

            if (m_UserInfoData != null)
            {
                KingdomData.LandData kDLD = m_UserInfoData.GetUserTerrKLandData(this.m_TerritoryID);
                if (kDLD != null) kDLD.LordHeroData = GetLordHero();
            }

            if (LordHeroUpdatedCallBack != null)LordHeroUpdatedCallBack();
        }
    }
    public string LordHeroGreeting
    {
        get { return this.m_LordHeroGreeting; }
        set { this.m_LordHeroGreeting = value; }
    }
    public System.DateTime LordHeroUpdateTime
    {
        get { return this.m_LordHeroUpdateTime; }
        set { this.m_LordHeroUpdateTime = value; }
    }
    /// <summary>
    /// Seconds until LordHeroUpdateTime by the server clock, rounded up and never negative.
    /// </summary>
    public long LordHeroRemainingSeconds
    {
        get
        {
            return (long)Math.Ceiling(Math.Max((this.LordHeroUpdateTime - GL.Inst.TimeMgr.ServerTime).TotalSeconds, 0.0f));
        }
    }
    /// <summary>
    /// Assigning a new list fires TempleHeroUpdatedCallBack so listeners can refresh.
    /// </summary>
    public List<HeroUnitData> TempleHeroList
    {
        get { return this.m_TempleHeroList; }
        set
        {
            this.m_TempleHeroList = value;
            if (this.TempleHeroUpdatedCallBack != null) this.TempleHeroUpdatedCallBack();
        }
    }
    /// <summary>
    /// The countdown comes from the user info's TempleHeroUpdateTime rather than a territory field,
    /// clamped at zero and rounded up.
    /// </summary>
    public long TempleHeroRemainingSeconds
    {
        get
        {
            return (long)Math.Ceiling(Math.Max((this.UserInfoData.TempleHeroUpdateTime - GL.Inst.TimeMgr.ServerTime).TotalSeconds, 0.0f));
        }
    }
    public System.DateTime ReportUpdateTime
    {
        get { return m_ReportUpdateTime; }
        set { this.m_ReportUpdateTime = value; }
    }
    public System.DateTime RestrictStartTime
    {
        get { return m_RestrictStartTime; }
        set { this.m_RestrictStartTime = value; }
    }
    /// <summary>
    /// Protection restriction ends at the completion time of RestrictStartTime plus the configured
    /// interval; remaining seconds are clamped at zero and rounded up.
    /// </summary>
    public long RestrictProtectRemainingSeconds
    {
        get { return (long)Math.Ceiling(Math.Max((GL.Inst.TimeMgr.GetCompleteTime(this.RestrictStartTime, DM.Inst.ManageData.TerrProtectionRestrictInterval) - GL.Inst.TimeMgr.ServerTime).TotalSeconds, 0.0f)); }
    }
    /// <summary>
    /// True while any restriction time remains, so it switches off once the countdown reaches 0.
    /// </summary>
    public bool IsRestrictProtect
    {
        get
        {
            return this.RestrictProtectRemainingSeconds > 0;
        }
    }

    public HeroSklllNotifyMgr SklllNotifyMgr
    {
        get
        {
            return m_HeroSklllNotifyMgr;
        }
    }

    public PromotionData ShrinePromotionData
    {
        get
        {
            return this.m_PromotionData;
        }
    }
    // 임시로 상세페이지 최대 사용 갯수 10개로 함
    public int VisitHeroCount
    {
        get
        {
            return 10;
        }
    }

    /// <summary>
    /// Sums tech, lord-item and lord bonuses with the VIP bonus, which is truncated to an int
    /// first, then truncates the total, e.g. 2.5 + 1.4 + 3.9 gives 2.5 + 1.4 + 3 = 6.9, then 6.
    /// </summary>
    public int HealingHeroCount
    {
        get
        {
            int iHeroCount = 0;

            double fTmpHeroCount = 0.0f;

            double fTechCount = GetBuffEffectValueAllBuildingTech(GLEnum.BuffEffectType.TempleHeroMaxCount);
            fTmpHeroCount += fTechCount;

            TerritoryHeroData heroData = GetLordHero();

            double fEquipEffectCount = GetLordItemBuffEffectValue(GLEnum.BuffEffectType.TempleHeroMaxCount, heroData);
            fEquipEffectCount += GetBuffEffectValueLord(GLEnum.BuffEffectType.TempleHeroMaxCount, heroData);
            fTmpHeroCount += fEquipEffectCount;

            // VIP레벨에 의해서 증가되는 수치
            double fVIPEquipCount = (int)GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusTempleHeroCount);
            fTmpHeroCount += fVIPEquipCount;

            iHeroCount = (int)(fTmpHeroCount);

            return iHeroCount;
        }
    }

    /// <summary>
    /// Counts heroes that are neither NPC nor unique and belong to the current user, ignoring any
    /// owned by others.
    /// </summary>
    public int HiredHeroCount
    {
        get
        {
            int iHeroCount = 0;
            foreach (TerritoryHeroData heroData in this.m_HeroDataDict.Values)
            {
                if (heroData.IsNPCorUniqueHero == false)
                {
                    if (heroData.UserID == this.m_UserInfoData.UserID)
                    {
                        iHeroCount++;
                    }
                }
            }

            return iHeroCount;
        }
    }
    /// <summary>
    /// Floors the buff value through decimal, e.g. 3.99 gives 3; Convert.ToDecimal throws for NaN,
    /// infinity or out-of-range values.
    /// </summary>
    public int SettlementMaxCount
    {
        get
        {
            decimal fPower = Convert.ToDecimal(this.GetBuffEffectValue(GLEnum.BuffEffectType.SettlementMaxCount));

            return (int)Math.Floor(fPower);
        }
    }
    /// <summary>
    /// Same decimal floor as SettlementMaxCount, using the resource-village limit buff.
    /// </summary>
    public int ResourceVilMaxCount
    {
        get
        {
            decimal fPower = Convert.ToDecimal(GetBuffEffectValue(GLEnum.BuffEffectType.ResourceVilMaxCount));
            
            return (int)Math.Floor(fPower);
        }
    }
    /// <summary>
    /// Adds the building buff and the item-use value as plain fractions, with no compounding.
    /// </summary>
    public double UnionHeroExpPointRate
    {
        get
        {
            //빌딩으로부터 받은 경험치 증가(HeroUnion값 +증가 HeroEverage에 + )
            double fValue = this.GetBuffEffectValue(GLEnum.BuffEffectType.UnionExpPointRate);

            fValue += this.GetItemUsingCount(GLEnum.ShopItemType.IncreasingHeroUnionPoint);

            return fValue;
        }
    }
    /// <summary>
    /// The buff value is narrowed to float for callers; no clamping to a probability range is done.
    /// </summary>
    public float BigCrackProbability
    {
        get
        {
            //2등급 파편 채굴할 확률을 높이는 기술 효과 값 HighClassCrackProbability > PlusBigCrackProbability로 변경
            double fValue = this.GetBuffEffectValue(GLEnum.BuffEffectType.PlusBigCrackProbability);

            return (float)fValue;
        }
    }
    /// <summary>
    /// TradeTaxRateMin and TradeTaxRateMax are read independently, so nothing here orders them.
    /// </summary>
    public float TradeTaxRateMin
    {
        get
        {
            double fValue = this.GetBuffEffectValue(GLEnum.BuffEffectType.MinTradeTaxRate);

            return (float)fValue;
        }
    }
    public float TradeTaxRateMax
    {
        get
        {
            double fValue = this.GetBuffEffectValue(GLEnum.BuffEffectType.MaxTradeTaxRate);

            return (float)fValue;
        }
    }
    public float PlusArmUnitDrillResIncRate
    {
        get
        {
            double fValue = this.GetBuffEffectValue(GLEnum.BuffEffectType.PlusArmUnitDrillResIncRate);

            return (float)fValue;
        }
    }
    /// <summary>
    /// A technology counts as complete once its level is above 0.
    /// </summary>
    public bool IsAllExploreTechComplete
    {
        get
        {
            return this.GetTechnologyLevel(DM.Inst.ManageData.AllExpReqTechType) > 0;
        }
    }
    public bool IsAllTradeTechComplete
    {
        get
        {
            return this.GetTechnologyLevel(DM.Inst.ManageData.AllTradeReqTechType) > 0;
        }
    }
    /// <summary>
    /// Item enchant bonus is the territory VIP value plus the user-level VIP value.
    /// </summary>
    public double GetHeroItemEnchantIncRate()
    {
        double fValue = this.GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusItemEnchantProbability);
        fValue += this.m_UserInfoData.GetUserVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusItemEnchantProbability);

        return fValue;
    }
    /// <summary>
    /// 멀리있는 왕국 요충지 공격시 불패페널티가 적용되는지
    /// </summary>
    public bool IsKingdomAttackPenalty(KingdomData.LandData targetLandData)
    {
        // A penalty applies exactly when the reduction rate is positive, that is when the kingdom
        // distance exceeds the allowed difference.
        return GetKingdomAttackReduceRate(targetLandData) > 0;
    }
    /// <summary>
    /// 멀리 있는 성지에서 침략 페널티가 적용되는지
    /// </summary>
    public bool IsShrineAttackPenalty(KingdomData.LandData targetLandData)
    {
        // Only occupied shrine lands can carry this penalty; with addresses 10 and 4 and an
        // allowed difference of 3, distance 6 exceeds it by 3, so the penalty applies.
        if( targetLandData.LandType == GLEnum.KingdomLandType.Shrine && targetLandData.IsEmpty == false )
        {            
            // 침략 국가 온도값이 -1 이면 무조건 침략할수 있음
            if( this.m_ManageInfoData.ShrineTempBattleKingdomDiff == -1 )
            {
                return false;
            }
            // 자신과 적 국가 온도값 뺀것
            long kingdomV = System.Math.Abs( this.m_KingdomAddress - targetLandData.Kingdom.KingdomAddress );
            // 침략 온도 뺀것
            long realV = kingdomV - this.m_ManageInfoData.ShrineTempBattleKingdomDiff;
            // 양수이면 서로의 차이가 침략 법위보다 크므로 침략할수 없어서 불패의 축복 받음
            return realV > 0 ? true : false;
        }
        return false;
    }
    /// <summary>
    /// 멀리 있는 왕국 요충지에 공격이 가능한 레벨에 도달했는가 ( 페널티 적용되는지 )
    /// </summary>
    public float GetKingdomAttackReduceRate(KingdomData.LandData targetLandData)
    {
        // The rate grows per kingdom beyond the allowed distance and is capped at 1, e.g. distance
        // 5, allowance 2 and 0.1 per kingdom give 0.3, while distance 20 would give 1.8, capped to
        // 1.
        long kingdomV = System.Math.Abs(m_KingdomAddress - targetLandData.Kingdom.KingdomAddress);
        long realV = kingdomV - m_ManageInfoData.ATKRedKingdomDiff;
        
        if( realV > 0 )
        {
            return System.Math.Min( 1.0f, m_ManageInfoData.ATKRedRatePerKingdom * realV );
        }
        return 0.0f;
    }

    ///////////////////////////////////////////////////////////////////////////
    // callback 관리
    ///////////////////////////////////////////////////////////////////////////
    public System.Action BuildingCompleteCallBack
    {
        // Each callback is a single assignable slot: setting it replaces any previous handler
        // instead of adding one, so two listeners must be combined before they are assigned.
        set { m_BuildingCompleteCallBack = value; }
        get { return m_BuildingCompleteCallBack; }
    }
    public Action<LandData> BuildingCompleteCallBackWithParam
    {
        set { m_BuildingCompleteCallBackWithParam = value; }
        get { return m_BuildingCompleteCallBackWithParam; }
    }
    public System.Action ResearchCompleteCallBack
    {
        set { m_ResearchCompleteCallBack = value; }
        get { return m_ResearchCompleteCallBack; }
    }
    /// <summary>
    /// 연구 완료 callback (TechnologyData parameter)
    /// </summary>
    public Action<TechnologyData> ResearchCompleteCallBackWithParam
    {
        set { m_ResearchCompleteCallBackWithParam = value; }
        get { return m_ResearchCompleteCallBackWithParam; }
    }
    public System.Action ArmUnitCountUpdatedCallBack
    {
        set { m_ArmUnitCountUpdatedCallBack = value; }
        get { return m_ArmUnitCountUpdatedCallBack; }
    }
    public System.Action<long> HeroStatResetCallBack
    {
        set { m_HeroStatResetCallBack = value; }
        get { return m_HeroStatResetCallBack; }
    }
    public System.Action HeroHealingDataUpdatedCallBack
    {
        set { m_HeroHealingDataUpdatedCallBack = value; }
        get { return m_HeroHealingDataUpdatedCallBack; }
    }
    public System.Action HeroCountUpdatedCallBack
    {
        set { m_HeroCountUpdatedCallBack = value; }
        get { return m_HeroCountUpdatedCallBack; }
    }
    public System.Action HeroDataUpdatedCallBack
    {
        set { m_HeroDataUpdatedCallBack = value; }
        get { return m_HeroDataUpdatedCallBack; }
    }
    public System.Action DispatchDataUpdatedCallBack
    {
        set { m_DispatchDataUpdatedCallBack = value; }
        get { return m_DispatchDataUpdatedCallBack; }
    }
    public System.Action LordHeroUpdatedCallBack
    {
        set { m_LordHeroUpdatedCallBack = value; }
        get { return m_LordHeroUpdatedCallBack; }
    }
    public System.Action TempleHeroUpdatedCallBack
    {
        set { m_TempleHeroUpdatedCallBack = value; }
        get { return m_TempleHeroUpdatedCallBack; }
    }
    public Action<HeroUnitData, HeroUnitData> TempleHeroChangedCallBack
    {
        set { m_TempleHeroChangedCallBack = value; }
        get { return m_TempleHeroChangedCallBack; }
    }
    public System.Action NeighborDataUpdatedCallBack
    {
        set { m_NeighborDataUpdatedCallBack = value; }
        get { return m_NeighborDataUpdatedCallBack; }
    }
    public System.Action NeighborTradeDataUpdatedCallBack
    {
        set { m_NeighborTradeDataUpdatedCallBack = value; }
        get { return m_NeighborTradeDataUpdatedCallBack; }
    }
    public System.Action NeighborTaxDataUpdatedCallBack
    {
        set { m_NeighborTaxDataUpdatedCallBack = value; }
        get { return m_NeighborTaxDataUpdatedCallBack; }
    }
}

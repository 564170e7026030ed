using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 소유 지역 데이터.
/// </summary>
public partial class TerritoryData : IArmCorpsData
{
    //-----------------------------------------------------
    // UI 갱신 관련 이벤트
    //-----------------------------------------------------
    public Action ItemUsingDataUpdatedCallBack
    {
        get { return m_ItemUsingDataUpdatedCallBack; }
        set { m_ItemUsingDataUpdatedCallBack = value; }
    }

    /// <summary>
    /// 마석 정보 갱신 이벤트.
    /// </summary>
    public Action ResCountUpdatedCallBack
    {
        get { return m_ResCountUpdatedCallBack; }
        set { m_ResCountUpdatedCallBack = value; }
    }

    /// <summary>
    /// 자원 정보 갱신 이벤트.
    /// </summary>
    public Action GoodsCountUpdatedCallBack
    {
        get { return m_GoodsCountUpdatedCallBack; }
        set { m_GoodsCountUpdatedCallBack = value; }
    }

    /// <summary>
    /// 영웅 유닛 훈련 옵션 갱신 이벤트.
    /// </summary>
    public Action<long> HeroDrillCountUpdatedCallBack
    {
        get { return m_HeroDrillCountUpdatedCallBack; }
        set { m_HeroDrillCountUpdatedCallBack = value; }
    }

    /// <summary>
    /// 화면에 표시되고 있는 지역 건물 상태 변경 이벤트.
    /// </summary>
    public Action TerritoryBuildingStatusChangedCallBack
    {
        get { return m_TerritoryBuildingStatusChangedCallBack; }
        set { m_TerritoryBuildingStatusChangedCallBack = value; }
    }

    /// <summary>
    /// 영웅 정보 갱신 이벤트.
    /// </summary>
    public Action HeroItemDataUpdatedCallBack
    {
        get { return m_HeroItemDataUpdatedCallBack; }
        set { m_HeroItemDataUpdatedCallBack = value; }
    }

    /// <summary>
    /// 성소 탐색 정보 갱신 이벤트.
    /// </summary>
    public Action ShrineExplorationDataUpdateCallBack
    {
        get { return m_ShrineExplorationDataUpdateCallBack; }
        set { m_ShrineExplorationDataUpdateCallBack = value; }
    }

    /// <summary> 설치된 영웅 정보 갱신 이벤트. </summary>
    public Action HeroDeployBuildingUpdateCallBack
    {
        get { return m_HeroDeployBuildingUpdateCallBack; }
        set { m_HeroDeployBuildingUpdateCallBack = value; }
    }

    /// <summary>
    /// 성소에서 아이템 구매 후 갱신되는 이벤트
    /// </summary>
    public Action BuyItemDataCallBack
    {
        get { return m_BuyItemDataCallBack; }
        set { m_BuyItemDataCallBack = value; }
    }

    /// <summary> 용병단 영웅 정보 갱신 이벤트. </summary>
    public Action HeroCorpsDataUpdateCallBack
    {
        get { return m_HeroCorpsDataUpdateCallBack; }
        set { m_HeroCorpsDataUpdateCallBack = value; }
    }

    public Action CanGoingWorldCallBack
    {
        get { return m_CanGoingWorldCallBack; }
        set { m_CanGoingWorldCallBack = value; }
    }

    //-----------------------------------------------------
    // 지역 재화 관련
    //-----------------------------------------------------
    /// <summary>
    /// 금화 갯수 설정.
    /// </summary>
    public void SetGoldCount(double count, System.DateTime lastUpdatedTime)
    {
        // Count and timestamp are stored together. The getter adds production relative to this
        // time, so a count set with a stale time would double-count production.
        m_GoldCount = count;
        m_GoldCountUpdatedTime = lastUpdatedTime;
    }

    /// <summary>
    /// 금화 갯수 가져오기.
    /// </summary>
    /// <param name="calcTime"> 금화 갯수 계산 시간 </param>
    public double GetGoldCount(DateTime calcTime)
    {
        // The stored count is only a snapshot taken at the last set time. The amount produced
        // since then is added at read time, so calcTime should not be earlier than that set time.
        return m_GoldCount + GetGoldCalcCount(calcTime);
    }

    /// <summary>
    /// 자원 식량 갯수 설정.
    /// </summary>
    public void SetFoodCount(double count, System.DateTime lastUpdatedTime)
    {
        m_FoodCount = count;
        m_FoodCountUpdatedTime = lastUpdatedTime;
    }

    /// <summary>
    /// 식량 갯수 가져오기.
    /// </summary>
    /// <param name="calcTime"> 식량 갯수 계산 시간 </param>
    public double GetFoodCount(DateTime calcTime)
    {
        return m_FoodCount + GetFoodCalcCount(calcTime);
    }

    /// <summary>
    /// 자원 목재 갯수 설정.
    /// </summary>
    public void SetWoodCount(double count, System.DateTime lastUpdatedTime)
    {
        m_WoodCount = count;
        m_WoodCountUpdatedTime = lastUpdatedTime;
    }

    /// <summary>
    /// 목재 갯수 가져오기.
    /// </summary>
    /// <param name="calcTime"> 목재 갯수 계산 시간 </param>
    public double GetWoodCount(DateTime calcTime)
    {
        return m_WoodCount + GetWoodCalcCount(calcTime);
    }

    /// <summary>
    /// 자원 철제 갯수 설정.
    /// </summary>
    public void SetIronCount(double count, System.DateTime lastUpdatedTime)
    {
        m_IronCount = count;
        m_IronCountUpdatedTime = lastUpdatedTime;
    }

    /// <summary>
    /// 철제 갯수 가져오기.
    /// </summary>
    /// <param name="calcTime"> 철제 갯수 계산 시간 </param>
    public double GetIronCount(DateTime calcTime)
    {
        return m_IronCount + GetIronCalcCount(calcTime);
    }

    /// <summary>
    /// 재화 갯수 설정.
    /// </summary>
    public void SetGoodsCount(double count, System.DateTime lastUpdatedTime)
    {
        // Unlike the other resources, the goods getter sits further down, near the hero drill
        // section.
        m_GoodsCount = count;
        m_GoodsCountUpdatedTime = lastUpdatedTime;
    }

    //-----------------------------------------------------
    // 보병/기마 유닛 훈련 드릴
    //-----------------------------------------------------
    /// <summary>
    /// 보병/기마 유닛 훈련 드릴(18.5/30분) 아이템 예상 자원 생산량(병사 유닛 수에 따라 생산량 증감)
    /// </summary>
    public double GetArmUnitDrillResIncRate(int armUnitType)
    {
        // Drill yield scales linearly with the territory's unit count of this type: with 100
        // units, a base rate of 0.5 and a bonus of 0.2, the result is 100 * (0.5 + 0.2 * 0.5) =
        // 60. Zero units always gives 0.
        long unitCount = GetTotalArmUnitDataCount(armUnitType);
        float defaultDrillResIncRate = DM.Inst.ManageData.ArmUnitDrillResIncRate;

        return unitCount * (defaultDrillResIncRate + (PlusArmUnitDrillResIncRate * defaultDrillResIncRate));
    }

    /// <summary>
    /// Uses the lord hero, so the caller needs a lord to be present, or the hero-based overload
    /// receives null.
    /// </summary>
    public double GetArmUnitDrillResIncRateForUnit()
    {
        return GetArmUnitDrillResIncRateForUnit(GetLordHero());
    }


    /// <summary>
    /// 보병/기마 유닛 훈련 드릴(18.5/30분) 영웅 유닛 예상 자원 생산량
    ///  - 보병/기마 유닛 드릴 생산 기본 수치 * (1 + [비율]) * (영웅 특기 + (영웅 수치 + 버프수치) * 기본 수치)
    /// </summary>
    public double GetArmUnitDrillResIncRateForUnit(TerritoryHeroData heroData)
    {
        // Building and tech bonuses are applied to the base rate first. For a base of 0.5 and a
        // bonus of 0.1, the result starts at 0.55.
        float defaultDrillResIncRate = DM.Inst.ManageData.ArmUnitDrillResIncRate;
        double percentValue = GetBuffEffectValueAllBuildingTech(GLEnum.BuffEffectType.PlusArmUnitDrillResIncRate);
        double result = defaultDrillResIncRate * (1d + percentValue);

        // 장비/친밀도/문양 버프 효과
        percentValue = heroData.GetEquipEffectValue(GLEnum.BuffEffectType.PlusArmUnitDrillResIncRate, true);

        // 성주 버프 효과
        percentValue += GetBuffEffectValueLord(GLEnum.BuffEffectType.PlusArmUnitDrillResIncRate, heroData);

        // 편성된 영웅 버프 효과
        percentValue += GetBuffEffectValueDeployedHero(GLEnum.BuffEffectType.PlusArmUnitDrillResIncRate);

        // Hero equipment, lord and deployed-hero bonuses are added as fractions of the base rate,
        // not compounded on the building bonus. Continuing the example, a summed 0.3 adds 0.15,
        // giving 0.70.
        result += percentValue * defaultDrillResIncRate;
        // 용병단 버프
        result *= DM.Inst.GuildData.GetIncreasingArmUnitDrillResIncRateEffectValue;
        return result;
    }

    //-----------------------------------------------------
    // 영웅 드릴(폐품) 관련
    //-----------------------------------------------------
    /// <summary>
    /// 영웅 드릴(폐품) 갯수 설정.
    /// </summary>
    public void SetHeroDrillCount(double count, System.DateTime lastUpdatedTime)
    {
        m_HeroDrillCount = count;
        m_HeroDrillCountUpdatedTime = lastUpdatedTime;
    }
    public void SetTempleHeroData(HeroUnitData removeHeroUnitData, HeroUnitData addHeroUnitData)
    {
        // The removed hero may be absent, in which case Remove does nothing and the list simply
        // grows by one.
        m_TempleHeroList.Remove(removeHeroUnitData);
        m_TempleHeroList.Add(addHeroUnitData);

        // The detailed change callback takes priority. The plain update callback fires only when
        // no change listener is set, so at most one of the two is raised.
        if (TempleHeroChangedCallBack == null)
        {
            if (TempleHeroUpdatedCallBack != null)
            {
                TempleHeroUpdatedCallBack();
            }
        }
        else
        {
            TempleHeroChangedCallBack(removeHeroUnitData, addHeroUnitData);
        }
    }
    /// <summary>
    /// 자원 재화 갯수 가져오기.
    /// </summary>
    public double GetGoodsCount(DateTime calcTime)
    {
        return m_GoodsCount + GetGoodsCalcCount(calcTime);
    }

    //-----------------------------------------------------
    // Terrrtory land 관련
    //-----------------------------------------------------
    /// <summary>
    /// 지역 데이터 추가.
    /// </summary>
    public void AddLandData(LandData data)
    {
        // Duplicate land indexes are rejected with a warning, and the first entry is kept.
        if (m_LandDataDict.ContainsKey(data.LandIndex))
        {
            GL.Inst.DebugLogWarning(string.Format("TerritoryData::AddLandData({0}) key has already existed!", data.LandIndex));
            return;
        }

        m_LandDataDict.Add(data.LandIndex, data);
    }

    /// <summary>
    /// 지역 데이터 가져오기.
    /// </summary>
    public LandData GetLandData(GLEnum.TerritoryLandIndex index)
    {
        LandData result = null;
        // A missing index logs a warning and returns null, so callers must handle null.
        if (!m_LandDataDict.TryGetValue(index, out result))
        {
            GL.Inst.DebugLogWarning(string.Format("TerritoryData::GetLandData({0}): key has not found!", index));
        }
        return result;
    }

    /// <summary>
    /// 지역 데이터 가져오기.
    /// </summary>
    public LandData GetLandData(string indexName)
    {
        string strEnumIndex = string.Empty;
        // Only enum values 0 to 11 are matched by name. An unknown name returns null without a
        // warning.
        for (int i = 0; i < 12; ++i)
        {
            strEnumIndex = ((GLEnum.TerritoryLandIndex)i).ToString();
            if (strEnumIndex.Equals(indexName))
                return GetLandData((GLEnum.TerritoryLandIndex)i);
        }

        return null;
    }

    /// <summary>
    /// 건물 타입으로 지역 데이터 가져오기
    /// </summary>
    public LandData GetLandData(GLEnum.BuildingType buildingType)
    {
        LandData result = null;
        // Returns the first land holding this building type. Dictionary order is not guaranteed,
        // so if several lands share a type, which one is returned is unspecified.
        foreach (LandData data in m_LandDataDict.Values)
        {
            if (data.Building != null)
            {
                if (data.Building.BuildingType == buildingType)
                {
                    result = data;
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 지역 데이터 리스트 가져오기.
    /// </summary>
    public List<LandData> GetLandDataList()
    {
        // Returns a new list, so callers can modify it without changing the dictionary.
        return new List<LandData>(m_LandDataDict.Values);
    }

    /// <summary>
    /// 지역 데이터 리스트 가져오기.
    /// </summary>
    public List<LandData> GetLandDataList(GLEnum.TerritoryLandType landType)
    {
        List<LandData> resultList = new List<LandData>();
        foreach (LandData data in m_LandDataDict.Values)
        {
            if (data.LandType == landType)
            {
                resultList.Add(data);
            }
        }

        return resultList;
    }

    /// <summary>
    /// 성주 유닛 설치 정보 설정.
    /// </summary>
    public void SetLordLandData(long hiredID, DateTime deployTime)
    {
        // Only the first Castle or Shrine land found gets the lord. The status callback fires even
        // when no such land exists.
        foreach (LandData data in m_LandDataDict.Values)
        {
            if (data.Building != null)
            {
                if (data.Building.BuildingType == GLEnum.BuildingType.Castle ||
                    data.Building.BuildingType == GLEnum.BuildingType.Shrine)
                {
                    data.HiredID = hiredID;
                    data.DeployTime = deployTime;
                    break;
                }
            }
        }

        if (m_TerritoryBuildingStatusChangedCallBack != null)
        {
            m_TerritoryBuildingStatusChangedCallBack();
        }
    }

    /// <summary>
    /// 영웅 유닛 설치 정보 설정.
    /// </summary>
    /// <param name="index"> 지역 인덱스 </param>
    /// <param name="hiredID"> 고용 ID </param>
    public void SetHeroLandData(GLEnum.TerritoryLandIndex index, long hiredID, DateTime deployTime)
    {
        LandData data = null;
        if (m_LandDataDict.TryGetValue(index, out data))
        {
            // A land without a building cannot hold a hero, so the call is ignored with a warning.
            if (data.Building == null)
            {
                GL.Inst.DebugLogWarning(string.Format("TerritoryData::SetHeroLandData(LandID:{0}) no building is unable to set hero", index));
                return;
            }

            data.HiredID = hiredID;
            data.DeployTime = deployTime;
        }
        else
        {
            GL.Inst.DebugLogWarning(string.Format("TerritoryData::SetHeroLandData(LandID:{0}) is not exist landID", index));
        }
    }

    /// <summary>
    /// 영웅 유닛 데이터 제거.
    /// </summary>
    public void RemoveHeroLandData(GLEnum.TerritoryLandIndex index)
    {
        LandData data = null;
        if (m_LandDataDict.TryGetValue(index, out data))
        {
            // -1 marks an empty slot. Other lookups treat HiredID -1 as meaning no hero is
            // deployed.
            data.HiredID = -1;
            data.DeployTime = DateTime.MinValue;
        }
        else
        {
            GL.Inst.DebugLogWarning(string.Format("TerritoryData::RemoveHeroLandData(LandID:{0}) is not exist landID", index));
        }
    }

    /// <summary>
    /// Land 에 배치된 영웅 데이터 가져오기.
    /// </summary>
    public TerritoryHeroData GetDeployLandHeroData(GLEnum.BuildingType buildType)
    {
        TerritoryHeroData result = null;

        // 성 혹은 성소인 경우 무조건 성주 유닛이 배치된다.
        if (buildType == GLEnum.BuildingType.Castle ||
            buildType == GLEnum.BuildingType.Shrine)
        {
            return GetLordHero();
        }

        // The patrol master is tracked separately from land data, not through a land's HiredID.
        if (buildType == GLEnum.BuildingType.Patrol)
        {
            return GetHeroData(m_PatrolMasterHiredID);
        }

        foreach (TerritoryData.LandData iter in m_LandDataDict.Values)
        {
            if (iter.Building != null)
            {
                if (iter.Building.BuildingType == buildType)
                {
                    result = GetHeroData(iter.HiredID);
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Land 에 배치된 영웅 유닛 배치 시간.
    /// </summary>
    public DateTime GetDeployLandDeployTime(GLEnum.BuildingType buildType)
    {
        if (buildType == GLEnum.BuildingType.Patrol)
            return m_PatrolMasterDeployTime;

        foreach (LandData iter in m_LandDataDict.Values)
        {
            // Lands whose slot is empty (-1) are skipped, and DateTime.MinValue is returned when
            // no deployed hero matches.
            if (iter.Building != null && iter.HiredID != -1)
            {
                if (iter.Building.BuildingType == buildType)
                {
                    return iter.DeployTime;
                }
            }
        }

        return DateTime.MinValue;
    }

    /// <summary>
    /// hiredID에 해당 하는 영웅이 배치한 Building Type.
    /// </summary>
    public GLEnum.BuildingType GetHeroLandBuildingType(long hiredID)
    {
        // A building deployment wins over patrol or training status. Patrol is checked before
        // training, so a hero in both states reports Patrol.
        foreach (LandData iter in m_LandDataDict.Values)
        {
            if (iter.HiredID == hiredID)
            {
                if (iter.Building != null)
                    return iter.Building.BuildingType;
            }
        }

        // 건물 배치를 하지 않은 영웅 중 순찰, 훈련인지 체크해서 리턴
        if (IsPatrolHero(hiredID))
            return GLEnum.BuildingType.Patrol;
        else if (IsTrainingHero(hiredID))
            return GLEnum.BuildingType.TrainingHero;

        return GLEnum.BuildingType.None;
    }

    /// <summary>
    /// 배치된 영웅 인지 여부.
    /// </summary>
    /// <param name="hiredID"></param>
    public bool IsHeroDeployedBuilding(long hiredID)
    {
        foreach (LandData iter in m_LandDataDict.Values)
        {
            if (iter.HiredID == hiredID)
            {
                if (iter.Building != null)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 배치된 영웅 인지 여부.
    /// </summary>
    /// <param name="hiredID"></param>
    public bool IsHeroDeployedBuildingExceptLord(long hiredID)
    {
        foreach (LandData iter in m_LandDataDict.Values)
        {
            if (iter.HiredID == hiredID)
            {
                if (iter.Building != null)
                {
                    // Lord slots (Castle and Shrine) count as not deployed here, so the lord is
                    // excluded from this check.
                    if (iter.Building.BuildingType == GLEnum.BuildingType.Castle ||
                        iter.Building.BuildingType == GLEnum.BuildingType.Shrine)
                    {
                        return false;
                    }
                    return true;
                }
            }
        }

        return false;
    }

    //-----------------------------------------------------
    // 지역 전체 Land 데이터 관련
    //-----------------------------------------------------
    /// <summary>
    /// 지역 전체 Land 데이터 추가.
    /// </summary>
    public void AddTotalLandData(TotalLandData data)
    {
        m_TotalLandList.Add(data);
    }

    //-----------------------------------------------------
    // 보병/기마 유닛 훈련 드릴 관련
    //-----------------------------------------------------
    /// <summary>
    /// 보병/기마 유닛 훈련 드릴 데이터 추가.
    /// </summary>
    public void AddArmUnitDrillData(ArmUnitDrillData drillData)
    {
        ArmUnitDrillData oldDrillData = null;

        int unitType = (int)drillData.UnitData.UnitType;
        // An existing drill for the same unit type is replaced only when it is no longer Active.
        // An active drill is kept and the new one is dropped.
        if (!m_ArmUnitDrillDict.TryGetValue(unitType, out oldDrillData))
        {
            m_ArmUnitDrillDict.Add(unitType, drillData);
        }
        else
        {
            if (oldDrillData.DrillStatus == GLEnum.BuildingStatus.Building)
            {
                GL.Inst.DebugLogWarning(string.Format("TerritoryData::AddArmUnitDrillData({0}): key has already existed!", unitType));
                return;
            }

            m_ArmUnitDrillDict[unitType] = drillData;
        }
    }

    /// <summary>
    /// 보병/기마 유닛 훈련 드릴 데이터 리스트 반환.
    /// </summary>
    public ArmUnitDrillData GetArmUnitDrillData(int unitType)
    {
        ArmUnitDrillData result = null;
        m_ArmUnitDrillDict.TryGetValue(unitType, out result);
        return result;
    }

    /// <summary>
    /// 보병/기마 유닛 훈련 드릴 데이터 리스트 반환.
    /// </summary>
    public List<ArmUnitDrillData> GetArmUnitDrillDataList()
    {
        return new List<ArmUnitDrillData>(m_ArmUnitDrillDict.Values);
    }

    /// <summary>
    /// 기술 훈련 데이터 추가.
    /// </summary>
    public void AddResearchData(TechResearchData researchData)
    {
        TechResearchData oldResearchData = null;

        int unitType = (int)researchData.TechData.TechType;
        // The same replacement rule applies per tech type: an active research is never
        // overwritten.
        if (!m_ResearchDataDict.TryGetValue(unitType, out oldResearchData))
        {
            m_ResearchDataDict.Add(unitType, researchData);
        }
        else
        {
            if (oldResearchData.ResearchStatus == GLEnum.BuildingStatus.Building)
            {
                GL.Inst.DebugLogWarning(string.Format("TerritoryData::AddResearchData({0}): key has already existed!" + researchData.ResearchStatus, unitType));
                return;
            }

            m_ResearchDataDict[unitType] = researchData;
        }
    }

    /// <summary>
    /// 기술 훈련 데이터 반환.
    /// </summary>
    public TechResearchData GetResearchData(int techType)
    {
        TechResearchData result = null;
        m_ResearchDataDict.TryGetValue(techType, out result);
        return result;
    }

    /// <summary>
    /// 기술 훈련 데이터 리스트 반환.
    /// </summary>
    public List<TechResearchData> GetResearchDataList()
    {
        return new List<TechResearchData>(m_ResearchDataDict.Values);
    }

    /// <summary>
    /// 기술 레벨 설정.
    /// </summary>
    public void SetTechnologyLevel(int techType, int level)
    {
        int oldLevel = 0;
        // Inserts or overwrites. Unknown tech types read back as level 0.
        if (m_TechLevelDict.TryGetValue(techType, out oldLevel))
        {
            m_TechLevelDict[techType] = level;
        }
        else
        {
            m_TechLevelDict.Add(techType, level);
        }
    }

    /// <summary>
    /// 기술 레벨 반환.
    /// </summary>
    public int GetTechnologyLevel(int techType)
    {
        int level = 0;
        m_TechLevelDict.TryGetValue(techType, out level);
        return level;
    }

    /// <summary>
    /// 기술 리스트 반환.
    /// </summary>
    public List<int> GetTechnologyList()
    {
        return new List<int>(m_TechLevelDict.Keys);
    }

    /// <summary>
    /// 영웅 치료 데이터 삭제.
    /// </summary>
    public void ClearHeroHealingData()
    {
        m_HealingDataDict.Clear();
    }

    /// <summary>
    /// 영웅 치료 데이터 추가.
    /// </summary>
    public void AddHeroHealingData(HeroHealingData healingData)
    {

        if (m_HealingDataDict.ContainsKey(healingData.HealingID))
        {
            GL.Inst.DebugLogWarning(string.Format("TerritoryData::AddHeroHealingData({0}) key has already existed!", healingData.HealingID));
            return;
        }

        m_HealingDataDict.Add(healingData.HealingID, healingData);
    }

    /// <summary>
    /// 영웅 치료 데이터 가져오기.
    /// </summary>
    public HeroHealingData GetHeroHealingData(long healingID)
    {
        HeroHealingData result = null;
        m_HealingDataDict.TryGetValue(healingID, out result);
        return result;
    }

    /// <summary>
    /// 영웅 치료 데이터 삭제.
    /// </summary>
    public void RemoveHeroHealingData(long healingID)
    {
        m_HealingDataDict.Remove(healingID);
    }

    /// <summary>
    /// 영웅 치료 데이터 리스트 가져오기.
    /// </summary>
    public List<HeroHealingData> GetHeroHealingDataList()
    {
        return new List<HeroHealingData>(m_HealingDataDict.Values);
    }

    public void SetTempleFreeUpdateCount()
    {
        // Counts only permanent items (false is passed as isPermanentItemOnly is false → includes
        // timed ones); the double total is truncated to int.
        m_TempleFreeUpdateCount = (int)GetItemUsingCount(GLEnum.ShopItemType.TempleHeroFreeUpdate, false);
    }

    //-----------------------------------------------------
    // 아이템 관련
    //-----------------------------------------------------
    /// <summary>
    /// 아이템 사용 정보 삭제.
    /// </summary>
    public void ClearItemUsingData()
    {
        m_ItemUsingDataDict.Clear();
    }

    /// <summary>
    /// 아이템 사용 정보 추가.
    /// </summary>
    public void AddItemUsingData(ItemUsingData itemUsingData)
    {
        if (m_ItemUsingDataDict.ContainsKey(itemUsingData.ItemUsingID))
        {
            GL.Inst.DebugLogWarning(string.Format("TerritoryData::AddItemUsingData({0}) key has already existed!", itemUsingData.ItemUsingID));
            return;
        }

        m_ItemUsingDataDict.Add(itemUsingData.ItemUsingID, itemUsingData);
    }

    /// <summary>
    /// 아이템 사용 정보 가져오기.
    /// </summary>
    public ItemUsingData GetItemUsingData(long itemUsingID)
    {
        ItemUsingData result = null;
        m_ItemUsingDataDict.TryGetValue(itemUsingID, out result);
        return result;
    }

    /// <summary>
    /// 아이템 사용 정보 가져오기.
    /// </summary>
    public ItemUsingData GetItemUsingData(int shopItemID)
    {
        ItemUsingData result = null;

        // Returns the first matching entry. Period items match regardless of count, while other
        // items must have a count above zero, so entries created with zero count are skipped.
        foreach (ItemUsingData iter in m_ItemUsingDataDict.Values)
        {
            if (iter.ShopItemData.ID == shopItemID)
            {
                // 구매형 아이템(기간제, 횟수제)은 아이템 전체를 본다.(AG-5688)
                // 개별 데이터는 무시, 기간제 구매 개별 아이템은 쿼리에서 제외
                if (iter.ShopItemData.Category == GLEnum.ShopItemCategory.Period)
                {
                    result = iter;
                    break;
                }

                // 무료/비공개 보상 아이템은 구매(생성)일 순서상 생성시 0개인 것이 나오는 경우가 있으므로 아이템 존재 개수도 본다. (갯수가 0개 초과 인 것만 사용)
                if (iter.ItemCount > 0)
                {
                    result = iter;
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 아이템 사용 정보 가져오기.
    /// </summary>
    public ItemUsingData GetItemUsingData(GLEnum.ShopItemType shopItemType)
    {
        foreach (ItemUsingData data in m_ItemUsingDataDict.Values)
        {
            if (data.ShopItemData.ItemType == shopItemType)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// 기간제, 횟수제 통합 수량 (삭제된 기간제 아이템은 무조건 포함, 만료 계산 중인 기간제 아이템은 옵션에 따라 포함) 가져오기.
    /// </summary>
    public double GetItemUsingCount(GLEnum.ShopItemType itemType, bool isPermanentItemOnly = false)
    {
        double result = 0;
        foreach (ItemUsingData data in m_ItemUsingDataDict.Values)
        {
            if (data.ShopItemData.ItemType == itemType)
            {
                // For Period items, DurationTime 0 means no expiry is being tracked and always
                // counts. Timed entries count only while time remains and only when non-permanent
                // entries are requested.
                if (data.ShopItemData.Category == GLEnum.ShopItemCategory.Period)
                {
                    // 기간제지만 만료 계산이 없는(삭제 된) 아이템은 무조건 포함(Always) AG-7485
                    if (data.DurationTime == 0)
                    {
                        result += data.ItemCount;
                    }
                    else if (data.RemainingSeconds > 0 && !isPermanentItemOnly)
                    {
                        result += data.ItemCount;
                    }
                }
                else
                {
                    result += data.ItemCount;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 아이템 사용 정보 삭제.
    /// </summary>
    public void RemoveItemUsingData(GLEnum.ShopItemType itemType)
    {
        // Matches are collected first, then removed, because removing from a dictionary while
        // enumerating it would throw.
        List<ItemUsingData> removeData = new List<ItemUsingData>();
        foreach (ItemUsingData data in m_ItemUsingDataDict.Values)
        {
            if (data.ShopItemData.ItemType == itemType)
            {
                removeData.Add(data);
            }
        }
        foreach (ItemUsingData item in removeData)
        {
            m_ItemUsingDataDict.Remove(item.ItemUsingID);
        }
    }

    /// <summary>
    /// 아이템 사용 정보 삭제.
    /// </summary>
    public void RemoveItemUsingData(long itemUsingID)
    {
        m_ItemUsingDataDict.Remove(itemUsingID);
    }

    /// <summary>
    /// 아이템 사용 정보 리스트 가져오기.
    /// </summary>
    public List<ItemUsingData> GetItemUsingDataList()
    {
        return new List<ItemUsingData>(m_ItemUsingDataDict.Values);
    }

    /// <summary>
    /// 아이템 아이템 사용 갯수 설정.
    /// </summary>
    public void SetItemUsingDataWithValue(GLEnum.ShopItemType itemType, double itemCount)
    {
        // Every entry of this item type gets the same count, and the UI callback fires even if
        // nothing matched.
        foreach (ItemUsingData data in m_ItemUsingDataDict.Values)
        {
            if (data.ShopItemData.ItemType == itemType)
            {
                data.ItemCount = itemCount;
            }
        }

        if (m_ItemUsingDataUpdatedCallBack != null)
        {
            m_ItemUsingDataUpdatedCallBack();
        }
    }

    /// <summary>
    /// 특정 아이템 사용 여부 확인.
    /// </summary>
    public bool IsItemUsing(GLEnum.ShopItemType itemType)
    {
        foreach (ItemUsingData data in m_ItemUsingDataDict.Values)
        {
            if (data.ShopItemData.ItemType == itemType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 아이템 숨김.
    /// </summary>
    public void ClearHideItem()
    {
        m_ItemHideDataSet.Clear();
    }

    /// <summary>
    /// 아이템 숨김 추가.
    /// </summary>
    public void AddHideItem(int hideItemID)
    {
        if (m_ItemHideDataSet.Contains(hideItemID))
        {
            GL.Inst.DebugLogWarning(string.Format("TerritoryData::AddHideItem({0}) key has already existed!", hideItemID));
            return;
        }

        m_ItemHideDataSet.Add(hideItemID);
    }

    /// <summary>
    /// 아이템 숨김 여부 확인.
    /// </summary>
    public bool IsHideItem(GLEnum.ShopItemType itemType)
    {
        // An item type without shop data is reported as not hidden.
        ShopItemData data = DM.Inst.GetShopItemData(itemType);
        if (data == null)
        {
            return false;
        }

        return IsHideItem(data.ID);
    }

    /// <summary>
    /// 아이템 숨김 여부 확인.
    /// </summary>
    public bool IsHideItem(int hideItemID)
    {
        return m_ItemHideDataSet.Contains(hideItemID);
    }

    /// <summary>
    /// 아이템 미처리.
    /// </summary>
    public void ClearUnprocItem()
    {
        m_ItemUnprocDataSet.Clear();
    }

    /// <summary>
    /// 아이템 미처리 추가.
    /// </summary>
    public void AddUnprocItem(int unprocItemID)
    {
        if (m_ItemUnprocDataSet.Contains(unprocItemID))
        {
            GL.Inst.DebugLogWarning(string.Format("TerritoryData::AddUnprocItem({0}) key has already existed!", unprocItemID));
            return;
        }

        m_ItemUnprocDataSet.Add(unprocItemID);
    }

    /// <summary>
    /// 아이템 미처리 제거.
    /// </summary>
    public void RemoveUnprocItem(int unprocItemID)
    {
        m_ItemUnprocDataSet.Remove(unprocItemID);
    }

    /// <summary>
    /// 아이템 미처리 확인.
    /// </summary>
    public bool IsUnprocItem(int unprocItemID)
    {
        return m_ItemUnprocDataSet.Contains(unprocItemID);
    }

    //-----------------------------------------------------
    // 영웅 관련
    //-----------------------------------------------------
    /// <summary>
    /// 영웅 고용 및 기본 특기 습득.
    /// </summary>
    public TerritoryHeroData HireHero(HeroUnitData heroUnitData, GLEnum.HeroSectionType heroSection)
    {
        // 고용 ID
        long hiredID = DM.Inst.ConfigData.HiredHeroIndex;

        // 영웅 정보 생성
        TerritoryHeroData heroData = new TerritoryHeroData(hiredID, m_UserInfoData.UserID, heroUnitData, m_TerritoryID, heroSection, GL.Inst.TimeMgr.ServerTime, false, false);

        // 기본 특기 설정 
        TerritoryHeroData.LearnedSkillData learnedSkill = null;
        foreach (HeroUnitData.BasicSkillData data in heroData.GetBasicSkillDataList(false))
        {
            learnedSkill = new TerritoryHeroData.LearnedSkillData();
            learnedSkill.LearnedSkillID = DM.Inst.ConfigData.HiredHeroIndex;
            learnedSkill.SkillID        = data.SkillID;
            learnedSkill.SlotID         = data.SlotID;
            learnedSkill.HeroLevel      = data.HeroLevel;
            learnedSkill.LearnedTime    = GL.Inst.TimeMgr.ServerTime;

            // SlotID 0 ~ 3
            if (learnedSkill.SlotID < 4)
            {
                heroData.AddLearnedSkillData(learnedSkill);
            }
            // SlotID 4
            else
            {
                heroData.AddLearnedPropertyData(learnedSkill);
            }
        }

        // 영웅 정보 추가
        AddHeroData(heroData);

        // 갱신 이벤트
        if (m_HeroCountUpdatedCallBack != null)
        {
            m_HeroCountUpdatedCallBack();
        }

        return heroData;
    }

    /// <summary>
    /// 영웅 전직 또는 해고(방출).
    /// </summary>
    public void UnhireHero(long heroHiredID)
    {
        // Assumes the hero exists: a null result here would throw on the next line.
        TerritoryHeroData oldHeroData = GetHeroData(heroHiredID);

        // 보유한 유닛이 있으면 지역으로 이전.
        List<int> unitTypeList = oldHeroData.GetArmUnitTypeList();
        long tempCount = 0;
        foreach (int iter in unitTypeList)
        {
            // The hero's units are moved back to the territory before the hero is deleted, so unit
            // totals are kept.
            tempCount = oldHeroData.GetArmUnitCount(iter);
            oldHeroData.AddArmUnitCount(iter, -tempCount);

            // 보병/기마류 유닛일 경우
            AddArmUnitCount(iter, tempCount);
        }

        DeleteHeroData(oldHeroData);

        // 영웅 정보 갱신 이벤트
        if (HeroDataUpdatedCallBack != null)
        {
            HeroDataUpdatedCallBack();
        }
    }

    /// <summary>
    /// 영웅 정보 삭제.
    /// </summary>
    public void ClearHeroData()
    {
        m_HeroDataDict.Clear();
    }

    /// <summary>
    /// 영웅 정보 추가.
    /// </summary>
    public void AddHeroData(TerritoryHeroData data)
    {
        if (m_HeroDataDict.ContainsKey(data.HiredID))
        {
            GL.Inst.DebugLogWarning(string.Format("TerritoryData::AddHeroData({0}) key has already existed!", data.HiredID));
            return;
        }

        m_HeroDataDict.Add(data.HiredID, data);
        // The hero is linked to this territory only when it is actually added. A duplicate is left
        // unchanged.
        data.CurrTerritory = this;
    }

    /// <summary>
    /// 영웅 정보 삭제.
    /// </summary>
    public void DeleteHeroData(TerritoryHeroData data)
    {
        if (!m_HeroDataDict.Remove(data.HiredID))
        {
            GL.Inst.DebugLogWarning(string.Format("TerritoryData::DeleteHeroData({0}) key has not found!", data.HiredID));
            return;
        }

        if (m_HeroCountUpdatedCallBack != null)
        {
            m_HeroCountUpdatedCallBack();
        }
    }

    /// <summary>
    /// 영웅 정보 리스트.
    /// </summary>
    public List<TerritoryHeroData> GetHeroData()
    {
        return new List<TerritoryHeroData>(m_HeroDataDict.Values);
    }

    /// <summary>
    /// 영웅 정보 리턴.
    /// </summary>
    public TerritoryHeroData GetHeroData(long hiredID)
    {
        TerritoryHeroData result = null;
        m_HeroDataDict.TryGetValue(hiredID, out result);
        return result;
    }

    /// <summary>
    /// 영웅 정보 리턴.
    /// </summary>
    public TerritoryHeroData GetHeroData(int heroID)
    {
        foreach (TerritoryHeroData data in m_HeroDataDict.Values)
        {
            // Matches by hero ID only for heroes owned by the current user, and returns the first
            // one found.
            if (data.UserID == m_UserInfoData.UserID && data.ID == heroID)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// 해당 아이디에 해당하는 영웅 데이타 리스트 반환.
    /// </summary>
    /// <param name="hiredIDList">고용 아이디 리스트.</param>
    /// <returns></returns>
    public List<TerritoryHeroData> GetHeroData(List<long> hiredIDList)
    {
        List<TerritoryHeroData> rstList = new List<TerritoryHeroData>();

        TerritoryHeroData heroData = null;
        foreach (long hiredID in hiredIDList)
        {
            // IDs that are not found are skipped, so the result can be shorter than the input.
            m_HeroDataDict.TryGetValue(hiredID, out heroData);
            if (heroData != null)
            {
                rstList.Add(heroData);
            }
        }
        return rstList;
    }

    /// <summary>
    /// My 영웅 정보 리스트.
    /// </summary>
    public List<TerritoryHeroData> GetUserHeroDataList(bool includeDispatchedHero)
    {
        List<TerritoryHeroData> result = new List<TerritoryHeroData>();
        foreach (TerritoryHeroData data in m_HeroDataDict.Values)
        {
            if (includeDispatchedHero || !IsDispatchedHero(data))
            {
                result.Add(data);
            }
        }
        result.Sort();
        return result;
    }

    /// <summary>
    /// 영웅 정보 리스트 반환(훈련, 용병단 영웅 제외)
    /// </summary>
    public List<TerritoryHeroData> GetTrainingableHeroDataList(bool ignoreCorpHero)
    {
        List<TerritoryHeroData> result = new List<TerritoryHeroData>();

        // 훈련 가능 한 영웅만 추가
        foreach (TerritoryHeroData data in GetTerritoryHeroDataDict(false).Values)
        {
            // 성주 영웅일 경우 훈련 리스트에 노출 시키지 않는다.
            if (IsLordHero(data) || ignoreCorpHero && IsHeroCorpsData(data.HiredID))
                continue;

            result.Add(data);
        }

        // 정보 정렬
        result.Sort();
        return result;
    }

    public Dictionary<long, TerritoryHeroData> GetTrainingableHeroDataDict(bool includeLordHero)
    {
        // A copy is made, so removing the lord does not alter the source dictionary.
        Dictionary<long, TerritoryHeroData> result = new Dictionary<long, TerritoryHeroData>(GetTerritoryHeroDataDict(false));
        if (!includeLordHero)
        {
            if (result.ContainsKey(m_LordHeroHiredID))
                result.Remove(m_LordHeroHiredID);
        }
        return result;
    }

    /// <summary>
    /// Territory 영웅 정보 리스트.
    /// </summary>
    /// <param name="isMovingHero"> 이동 가능한 영웅 여부 </param>
    public List<TerritoryHeroData> GetTerritoryHeroDataList(bool isMovingHero)
    {
        List<TerritoryHeroData> resultList = new List<TerritoryHeroData>(GetTerritoryHeroDataDict(isMovingHero).Values);
        
        //영웅 정렬
        resultList.Sort();
        return resultList;
    }

    /// <summary>
    /// Territory 단순정보의 모든 영웅 리스트.
    /// </summary>
    public List<TerritoryHeroData> GetTerritoryAllHeroDataList(TerritorySimpleData terrSimpleData, bool isMovingHero)
    {
        bool showAllTerrHero = DM.Inst.ConfigData.ShowAllTerrHero;
        List<TerritoryHeroData> resultList = new List<TerritoryHeroData>(GetTerritoryAllHeroDataDict(terrSimpleData, isMovingHero, showAllTerrHero).Values);

        AllTerritoryHeroSort sort = new AllTerritoryHeroSort();
        sort.m_TerrSimpleData = terrSimpleData;
        resultList.Sort(sort);

        return resultList;
    }

    /// <summary>
    /// Territory 단순정보의 영웅 리스트.
    /// </summary>
    public List<TerritoryHeroData> GetTerritoryHeroDataList(TerritorySimpleData terrSimpleData, bool isMovingHero)
    {
        List<TerritoryHeroData> resultList = new List<TerritoryHeroData>(GetTerritoryAllHeroDataDict(terrSimpleData, isMovingHero, false).Values);

        AllTerritoryHeroSort sort = new AllTerritoryHeroSort();
        sort.m_TerrSimpleData = terrSimpleData;
        resultList.Sort(sort);

        return resultList;
    }

    /// <summary>
    /// Territory 단순정보의 영웅리스트(using, rest, reinfoce, transport, departing)
    /// </summary>
    /// <param name="includeCorps"> 용병단 포함 여부 </param>
    /// <param name="isDeployed"> 배치되어 있는 영웅 제외 여부 </param>
    public List<TerritoryHeroData> GetTerritoryMovableHeroDataList(TerritorySimpleData terrSimpleData, bool isMovingHero = false, bool includeCorps = false, bool isDeployed = false)
    {
        List<TerritoryHeroData> resultList = new List<TerritoryHeroData>(GetTerritoryMovableHeroDataDict(terrSimpleData, isMovingHero, includeCorps, isDeployed).Values);

        AllTerritoryHeroSort sort = new AllTerritoryHeroSort();
        sort.m_TerrSimpleData = terrSimpleData;
        resultList.Sort(sort);

        return resultList;
    }

    /// <summary>
    /// 편성 가능한 영웅 정보 리스트.
    /// </summary>
    public List<TerritoryHeroData> GetMovableHeroDataList(bool includeLordHero)
    {
        List<TerritoryHeroData> orgList = new List<TerritoryHeroData>(GetTerritoryHeroDataDict(false).Values);
        List<TerritoryHeroData> resultList = new List<TerritoryHeroData>();

        foreach (TerritoryHeroData heroData in orgList)
        {
            // HP가 남아 있는 영웅은 모두를 표시한다.
            if (0 < heroData.HitPoint)
            {
                if (includeLordHero || !IsLordHero(heroData))
                {
                    resultList.Add(heroData);
                }
            }
        }

        // 조건에 맞는 목록만 가져왔으므로 Sorting만 수행하고 반환한다.
        resultList.Sort();
        return resultList;
    }

    /// <summary>
    /// 편성 가능한 영웅 정보 리스트.
    /// </summary>
    public List<TerritoryHeroData> GetMovableHeroDataListWithOutCorpsMaster()
    {
        List<TerritoryHeroData> orgList = new List<TerritoryHeroData>(GetTerritoryHeroDataDict(false).Values);
        List<TerritoryHeroData> resultList = new List<TerritoryHeroData>();

        foreach (TerritoryHeroData heroData in orgList)
        {
            // HP가 남아 있는 영웅은 모두를 표시한다.
            if (0 < heroData.HitPoint && !IsLordHero(heroData))
            {
                // Corps members are excluded unless they are the corps master.
                if (!IsHeroCorpsData(heroData.HiredID) || IsHeroCorpsMaster(heroData.HiredID))
                    resultList.Add(heroData);
            }
        }

        // 조건에 맞는 목록만 가져왔으므로 Sorting만 수행하고 반환한다.
        resultList.Sort();
        return resultList;
    }

    /// <summary>
    /// 순찰 가능한 영웅 정보 리스트.
    /// </summary>
    public List<TerritoryHeroData> GetMovablePatrolableHeroDataList(bool includeLordHero)
    {
        // The same filter as the movable list, but the heroes are drawn from the patrol-eligible
        // set.
        List<TerritoryHeroData> orgList = new List<TerritoryHeroData>(GetTerritoryPatrolableHeroDataDict(false).Values);
        List<TerritoryHeroData> resultList = new List<TerritoryHeroData>();

        foreach (TerritoryHeroData heroData in orgList)
        {
            // HP가 남아 있는 영웅은 모두를 표시한다.
            if (0 < heroData.HitPoint)
            {
                if (includeLordHero || !IsLordHero(heroData))
                {
                    resultList.Add(heroData);
                }
            }
        }

        // 조건에 맞는 목록만 가져왔으므로 Sorting만 수행하고 반환한다.
        resultList.Sort();
        return resultList;
    }
}

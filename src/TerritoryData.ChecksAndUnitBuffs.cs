/*
 * Answers a territory's capacity and prerequisite questions, and computes buffed unit stats. Queue
 * checks collect in-progress entries from the land, drill and research dictionaries and compare
 * their counts with slot limits. Each limit is a base count plus rounded item, VIP, guild and user
 * VIP bonuses. Prerequisite checks read building and tech levels, discounting a level that is
 * still being built or researched, and combine them with resource and element counts to decide
 * whether the next level can start. Completion handlers fire any registered callbacks and then
 * re-check quest conditions. Stat getters layer tech, commander, formation, guild and item bonuses
 * onto a unit's base value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class TerritoryData : IArmCorpsData
{
    /// <summary>
    /// Looks up the tax neighbor entry by territory ID. On a missing key it logs a warning and
    /// returns null, because TryGetValue leaves the out value at its default, so callers must
    /// handle null.
    /// </summary>
    public KingdomData.NeighborTaxLandData GetNeighborTaxKLandData(long territoryID)
    {
        KingdomData.NeighborTaxLandData data = null;

        if (this.m_NeighborTaxLandDataDict.TryGetValue(territoryID, out data) == false)
        {
            GL.Inst.DebugLogWarning("TerritoryData::GetNeighborTaxKLandData(" + territoryID + "): key has not found!");
        }

        return data;
    }

    /// <summary>
    /// Copies the dictionary values into a new list and sorts it by the element type's default
    /// ordering, so callers can reorder the result without touching the dictionary.
    /// </summary>
    public List<KingdomData.NeighborTaxLandData> GetNeighborTaxKLandDataList()
    {
        var list = new List<KingdomData.NeighborTaxLandData>(this.m_NeighborTaxLandDataDict.Values);
        list.Sort();
        return list;
    }

    /// <summary>
    /// Updates every entry whose nickname matches, not just the first, across all four neighbor and
    /// trade dictionaries. The same person can appear in several of them at once.
    /// </summary>
    public void ChangeFamilyStateData(string nickName, GLEnum.FamilyState state)
    {
        foreach (var data in this.m_NeighborLandDataDict.Values)
        {
            if (data.UserNickName == nickName)
            {
                data.FamilyState = state;
            }
        }
        foreach (var data in this.m_NeighborTaxLandDataDict.Values)
        {
            if (data.UserNickName == nickName)
            {
                data.FamilyState = state;
            }
        }
        foreach (var data in this.m_TradePromotionDataDict.Values)
        {
            if (data.UserNickName == nickName)
            {
                data.FamilyState = state;
            }
        }
        foreach (var data in this.m_TradeStatusDataDict.Values)
        {
            if (data.UserNickName == nickName)
            {
                data.FamilyState = state;
            }
        }
    }
    /// <summary>
    /// Same sweep as the nickname overload, but it matches on user ID instead of nickname.
    /// </summary>
    public void ChangeFamilyStateData(long userID, GLEnum.FamilyState state)
    {
        foreach (var data in this.m_NeighborLandDataDict.Values)
        {
            if (data.UserID == userID)
            {
                data.FamilyState = state;
            }
        }
        foreach (var data in this.m_NeighborTaxLandDataDict.Values)
        {
            if (data.UserID == userID)
            {
                data.FamilyState = state;
            }
        }
        foreach (var data in this.m_TradePromotionDataDict.Values)
        {
            if (data.UserID == userID)
            {
                data.FamilyState = state;
            }
        }
        foreach (var data in this.m_TradeStatusDataDict.Values)
        {
            if (data.UserID == userID)
            {
                data.FamilyState = state;
            }
        }
    }

    /// <summary>
    /// Each LandData whose status is Building is returned as a quick-button task. Lands that are
    /// idle or finished are left out.
    /// </summary>
    public List<IQuickButtonTaskData> GetUnderConstructionList()
    {
        List<IQuickButtonTaskData> list = new List<IQuickButtonTaskData>();

        foreach (LandData landData in this.m_LandDataDict.Values)
        {
            if (landData.BuildingStatus == GLEnum.BuildingStatus.Building)
            {
                list.Add(landData);
            }
        }

        return list;
    }

    public bool IsUnderConstruction(GLEnum.BuildingType buildingType)
    {
        foreach (LandData landData in this.m_LandDataDict.Values)
        {
            // A land with no building has no BuildingType to compare, so it is skipped before the
            // property is read.
            if (landData.Building == null) continue;

            if (landData.Building.BuildingType == buildingType && landData.BuildingStatus == GLEnum.BuildingStatus.Building)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Filters drills by the building type that trains the unit, so each drill building has its own
    /// queue. Only drills still in Building status count.
    /// </summary>
    public List<IQuickButtonTaskData> GetUnderDrillingList(GLEnum.BuildingType buildingType)
    {
        List<IQuickButtonTaskData> list = new List<IQuickButtonTaskData>();

        foreach (ArmUnitDrillData drillData in this.m_ArmUnitDrillDict.Values)
        {
            if (drillData.UnitData.DrillBuildingType == buildingType && drillData.DrillStatus == GLEnum.BuildingStatus.Building)
            {
                list.Add(drillData);
            }
        }

        return list;
    }

    public List<IQuickButtonTaskData> GetUnderResearchingList()
    {
        List<IQuickButtonTaskData> list = new List<IQuickButtonTaskData>();

        foreach (TechResearchData researchData in this.m_ResearchDataDict.Values)
        {
            if (researchData.ResearchStatus == GLEnum.BuildingStatus.Building)
            {
                list.Add(researchData);
            }
        }

        return list;
    }

    /// <summary>
    /// Each count rebuilds the full list, so the cost grows with the number of entries in the
    /// dictionary.
    /// </summary>
    public int GetUnderConstructionCount()
    {
        return GetUnderConstructionList().Count;
    }
    public int GetUnderDrillingCount(GLEnum.BuildingType buildingType)
    {
        return GetUnderDrillingList(buildingType).Count;
    }
    public int GetUnderResearchingCount()
    {
        return GetUnderResearchingList().Count;
    }
    public int GetUnderHeroHealingCount()
    {
        return GetHeroHealingDataList().Count;
    }

    /// <summary>
    /// Each bonus is rounded on its own before it is added. Math.Round rounds halves to even, so
    /// 0.5 adds 0 and 1.5 adds 2. Example: base 1, item 1.0, VIP 0.4, guild 0.6 and user VIP 0 give
    /// 1+1+0+1+0 = 3. With maxCheck the result is 4, and the flag is also passed to the item count.
    /// </summary>
    public int GetMaxConstructionCount(bool maxCheck)
    {
        int result = this.ConstructionLineCount;

        result += (int)Math.Round(GetItemUsingCount(GLEnum.ShopItemType.ConstructionLineCount, maxCheck));

        result += (int)Math.Round(GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusConstructionLineCount));
        result += (int)Math.Round(DM.Inst.GuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.PlusConstructionLineCount));
        result += (int)Math.Round(this.m_UserInfoData.GetUserVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusConstructionLineCount));

        if (maxCheck)
        {
            result += 1;
        }

        return result;
    }

    /// <summary>
    /// Same layering as the construction limit, using the drill-line item and buff types.
    /// </summary>
    public int GetArmUnitDrillLineCount(bool maxCheck)
    {
        int result = this.ArmUnitDrillLineCount;

        result += (int)Math.Round(GetItemUsingCount(GLEnum.ShopItemType.ArmUnitDrillLineCount, maxCheck));

        result += (int)Math.Round(GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusArmUnitDrillLineCount));
        result += (int)Math.Round(DM.Inst.GuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.PlusArmUnitDrillLineCount));
        result += (int)Math.Round(this.m_UserInfoData.GetUserVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusArmUnitDrillLineCount));

        if (maxCheck)
        {
            result += 1;
        }

        return result;
    }

    /// <summary>
    /// Same layering as the construction limit, using the research-line item and buff types.
    /// </summary>
    public int GetMaxResearchingCount(bool maxCheck)
    {
        int result = this.TechResearchLineCount;

        result += (int)Math.Round(GetItemUsingCount(GLEnum.ShopItemType.TechResearchLineCount, maxCheck));

        result += (int)Math.Round(GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusTechResearchLineCount));
        result += (int)Math.Round(DM.Inst.GuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.PlusTechResearchLineCount));
        result += (int)Math.Round(this.m_UserInfoData.GetUserVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusTechResearchLineCount));

        if (maxCheck)
        {
            result += 1;
        }

        return result;
    }
    /// <summary>
    /// True means a slot is free: the limit must be strictly greater than the number of lands in
    /// progress. Example: a limit of 2 with 2 under construction returns false.
    /// </summary>
    public bool CheckConstructionLineCount(bool maxCheck)
    {
        return this.GetMaxConstructionCount(maxCheck) > GetUnderConstructionCount();
    }
    /// <summary>
    /// Only drills for this building type are counted against the shared drill-line limit.
    /// </summary>
    public bool CheckArmUnitDrillLineCount(GLEnum.BuildingType buildingType, bool maxCheck)
    {
        return this.GetArmUnitDrillLineCount(maxCheck) > GetUnderDrillingCount(buildingType);
    }
    public bool CheckTechResearchingLineCount(bool maxCheck)
    {
        return this.GetMaxResearchingCount(maxCheck) > GetUnderResearchingCount();
    }

    /// <summary>
    /// Unlike the other limits, the item bonus is floored and no buff sources are added. An item
    /// value of 1.9 adds 1. The hired hero count is the occupancy compared against it.
    /// </summary>
    public bool CheckHiringHeroLineCountCount()
    {
        int result = this.HiringHeroLineCount;

        result += (int)Math.Floor(GetItemUsingCount(GLEnum.ShopItemType.HiringHeroLineCount, false));

        return result > this.HiredHeroCount;
    }
    /// <summary>
    /// Compares the healing slot count with the number of heroes currently healing.
    /// </summary>
    public bool CheckHeroHealingLineCount()
    {
        return this.HealingHeroCount > GetUnderHeroHealingCount();
    }


    public bool CheckRequiredProsperityCondition(int reqProsperity)
    {
        return this.TotalProsperity >= reqProsperity;
    }

    /// <summary>
    /// Every listed building must meet its level. Keys equal to None are ignored, an empty
    /// dictionary returns true, and the loop stops at the first building that falls short.
    /// </summary>
    public bool CheckRequiredBuildingCondition(Dictionary<GLEnum.BuildingType, int> reqBuildingDict)
    {
        bool result = true;

        foreach (GLEnum.BuildingType buildingType in reqBuildingDict.Keys)
        {
            if (buildingType == GLEnum.BuildingType.None) continue;

            if (!CheckRequiredBuildingCondition(buildingType, reqBuildingDict[buildingType]))
            {
                result = false;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Unlike the required check, this passes if any single building meets its level. A None key
    /// anywhere forces true, and an empty dictionary returns false.
    /// </summary>
    public bool CheckViewBuildingCondition(Dictionary<GLEnum.BuildingType, int> reqBuildingDict)
    {
        bool result = false;
        int reqLevel = 0;
        int buildingLevel = 0;

        foreach (GLEnum.BuildingType buildingType in reqBuildingDict.Keys)
        {
            if (buildingType == GLEnum.BuildingType.None)
            {
                result = true;
                break;
            }

            reqLevel = reqBuildingDict[buildingType];
            buildingLevel = GetActualBuildingLevel(buildingType);

            if (buildingLevel >= reqLevel)
            {
                result = true;
                break;
            }
        }

        return result;
    }

    public bool CheckRequiredBuildingCondition(GLEnum.BuildingType reqBuildingType, int requiredLevel)
    {
        return GetActualBuildingLevel(reqBuildingType) >= requiredLevel;
    }

    /// <summary>
    /// A land still under construction has its stored level lowered by one, so an upgrade that is
    /// not finished does not satisfy requirements. Example: level 5 while building counts as 4. A
    /// missing land counts as 0.
    /// </summary>
    public int GetActualBuildingLevel(GLEnum.BuildingType reqBuildingType)
    {
        LandData landData = GetLandData(reqBuildingType);
        return landData == null ? 0 : landData.BuildingLevel - (landData.BuildingStatus == GLEnum.BuildingStatus.Building ? 1 : 0);
    }

    /// <summary>
    /// All listed techs must be met. The key -1 is skipped, an empty dictionary returns true, and
    /// the first miss ends the loop.
    /// </summary>
    public bool CheckRequiredTechCondition(Dictionary<int, int> reqTechDict)
    {
        bool result = true;

        foreach (int reqTechType in reqTechDict.Keys)
        {
            if (reqTechType == -1) continue;

            if (!CheckRequiredTechCondition(reqTechType, reqTechDict[reqTechType]))
            {
                result = false;
                break;
            }
        }

        return result;
    }

    public bool CheckRequiredTechCondition(int reqTechType, int requiredLevel)
    {
        return GetActualTechnologyLevel(reqTechType) >= requiredLevel;
    }

    /// <summary>
    /// A tech currently being researched is discounted by one level, the same way as buildings.
    /// With no research entry nothing is subtracted.
    /// </summary>
    public int GetActualTechnologyLevel(int reqTechType)
    {
        int techLevel = GetTechnologyLevel(reqTechType);
        TechResearchData reasearchData = GetResearchData(reqTechType);
        techLevel -= reasearchData == null ? 0 : (reasearchData.ResearchStatus == GLEnum.BuildingStatus.Building ? 1 : 0);
        return techLevel;
    }

    /// <summary>
    /// Passes if any one tech meets its level, using the same in-research discount as
    /// GetActualTechnologyLevel. The key -1 forces true, and an empty dictionary returns false.
    /// </summary>
    public bool CheckViewTechCondition(Dictionary<int, int> reqTechDict)
    {
        bool result = false;
        int reqLevel = 0;
        int techLevel = 0;
        TechResearchData reasearchData = null;

        foreach (int reqTechType in reqTechDict.Keys)
        {
            if (reqTechType == -1)
            {
                result = true;
                break;
            }

            reqLevel = reqTechDict[reqTechType];
            techLevel = GetTechnologyLevel(reqTechType);

            reasearchData = GetResearchData(reqTechType);
            techLevel -= reasearchData == null ? 0 : (reasearchData.ResearchStatus == GLEnum.BuildingStatus.Building ? 1 : 0);

            if (techLevel >= reqLevel)
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Same any-one-met rule as the view check, except that -1 is skipped instead of forcing true.
    /// A dictionary holding only -1 therefore returns false.
    /// </summary>
    public bool CheckHideTechCondition(Dictionary<int, int> reqTechDict)
    {
        bool result = false;
        int reqLevel = 0;
        int techLevel = 0;
        TechResearchData reasearchData = null;

        foreach (int reqTechType in reqTechDict.Keys)
        {
            if (reqTechType == -1)
            {
                continue;
            }

            reqLevel = reqTechDict[reqTechType];
            techLevel = GetTechnologyLevel(reqTechType);

            reasearchData = GetResearchData(reqTechType);
            techLevel -= reasearchData == null ? 0 : (reasearchData.ResearchStatus == GLEnum.BuildingStatus.Building ? 1 : 0);

            if (techLevel >= reqLevel)
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// The target is the stored BuildingLevel plus one, without the in-construction discount. A
    /// missing land gives level 0, so level 1 data is read. Null level data means there is no next
    /// level, and the method returns false.
    /// </summary>
    public bool CheckCanBuildNextLevel(BuildingData buildingData, bool checkOnlyResource)
    {
        LandData landData = GetLandData(buildingData.BuildingType);
        int landLevel = landData == null ? 0 : landData.BuildingLevel;

        var levelData = buildingData.GetLevelData(landLevel + 1);

        if (levelData == null) return false;

        // Gold, food, wood and iron are compared with the UI counts. The five elements are
        // compared with the user info counts, so both sources must be current.
        bool resourceCondition = levelData.ReqGold <= this.UIGoldCount &&
                                 levelData.ReqFood <= this.UIFoodCount &&
                                 levelData.ReqWood <= this.UIWoodCount &&
                                 levelData.ReqIron <= this.UIIronCount &&
                                 levelData.ReqWater <= this.UserInfoData.WaterCount &&
                                 levelData.ReqFire <= this.UserInfoData.FireCount &&
                                 levelData.ReqLight <= this.UserInfoData.LightCount &&
                                 levelData.ReqWind <= this.UserInfoData.WindCount &&
                                 levelData.ReqEarth <= this.UserInfoData.EarthCount;

        bool prosperityCondition = CheckRequiredProsperityCondition(levelData.ReqProsperity);
        bool reqBuildingCondition = CheckRequiredBuildingCondition(levelData.ReqBuildingDict);
        bool reqTechCondition = CheckRequiredTechCondition(levelData.ReqTechDict);

        // Every condition has already been evaluated at this point. checkOnlyResource only chooses
        // which of them decide the result, and elements are included in the resource check.
        if (checkOnlyResource)
        {
            return resourceCondition;
        }
        else
        {
            return resourceCondition && prosperityCondition && reqBuildingCondition && reqTechCondition;
        }
    }

    /// <summary>
    /// Same rules as the bool overload, but resources and elements are reported separately so each
    /// shortfall can be shown on its own. Every out value is false when no next level exists.
    /// </summary>
    public void CheckCanBuildNextLevel(BuildingData buildingData, out bool canBuild, out bool canResource, out bool canElement, out bool canCondition)
    {
        LandData landData = GetLandData(buildingData.BuildingType);
        int landLevel = landData == null ? 0 : landData.BuildingLevel;

        var levelData = buildingData.GetLevelData(landLevel + 1);

        if (levelData == null)
        {
            canBuild = false;
            canResource = false;
            canElement = false;
            canCondition = false;
            return;
        }

        canResource = levelData.ReqGold <= this.UIGoldCount &&
                      levelData.ReqFood <= this.UIFoodCount &&
                      levelData.ReqWood <= this.UIWoodCount &&
                      levelData.ReqIron <= this.UIIronCount;

        canElement = levelData.ReqWater <= this.UserInfoData.WaterCount &&
                     levelData.ReqFire <= this.UserInfoData.FireCount &&
                     levelData.ReqLight <= this.UserInfoData.LightCount &&
                     levelData.ReqWind <= this.UserInfoData.WindCount &&
                     levelData.ReqEarth <= this.UserInfoData.EarthCount;

        bool prosperityCondition = CheckRequiredProsperityCondition(levelData.ReqProsperity);
        bool reqBuildingCondition = CheckRequiredBuildingCondition(levelData.ReqBuildingDict);
        bool reqTechCondition = CheckRequiredTechCondition(levelData.ReqTechDict);

        canCondition = prosperityCondition && reqBuildingCondition && reqTechCondition;

        canBuild = canResource && canElement && canCondition;
    }

    /// <summary>
    /// Uses the raw tech level, so a level still being researched counts when picking the next
    /// level. At or above MaxLevel nothing can start. Techs have no prosperity or building
    /// prerequisites here, only tech ones.
    /// </summary>
    public bool CheckCanResearchNextLevel(TechnologyData techData, bool checkOnlyResource)
    {
        int techLevel = GetTechnologyLevel(techData.TechType);
        int nextTechLevel = techLevel + 1;
        bool isMax = techLevel >= techData.MaxLevel;

        if (isMax)
        {
            return false;
        }

        bool resourceCondition = techData.GetReqGold(nextTechLevel) <= this.UIGoldCount &&
                                 techData.GetReqFood(nextTechLevel) <= this.UIFoodCount &&
                                 techData.GetReqWood(nextTechLevel) <= this.UIWoodCount &&
                                 techData.GetReqIron(nextTechLevel) <= this.UIIronCount &&
                                 techData.GetReqWater(nextTechLevel) <= this.UserInfoData.WaterCount &&
                                 techData.GetReqFire(nextTechLevel) <= this.UserInfoData.FireCount &&
                                 techData.GetReqLight(nextTechLevel) <= this.UserInfoData.LightCount &&
                                 techData.GetReqWind(nextTechLevel) <= this.UserInfoData.WindCount &&
                                 techData.GetReqEarth(nextTechLevel) <= this.UserInfoData.EarthCount;

        bool reqTechCondition = CheckRequiredTechCondition(techData.ReqTechDict);

        if (checkOnlyResource)
        {
            return resourceCondition;
        }
        else
        {
            return resourceCondition && reqTechCondition;
        }
    }

    /// <summary>
    /// Split form of the research check. canCondition reflects tech prerequisites only, and every
    /// out value is false at max level.
    /// </summary>
    public void CheckCanResearchNextLevel(TechnologyData techData, out bool canResearch, out bool canResource, out bool canElement, out bool canCondition)
    {
        int techLevel = GetTechnologyLevel(techData.TechType);
        int nextTechLevel = techLevel + 1;

        bool isMax = techLevel >= techData.MaxLevel;
        if (isMax)
        {
            canResearch = false;
            canResource = false;
            canElement = false;
            canCondition = false;
            return;
        }

        canResource = techData.GetReqGold(nextTechLevel) <= this.UIGoldCount &&
                      techData.GetReqFood(nextTechLevel) <= this.UIFoodCount &&
                      techData.GetReqWood(nextTechLevel) <= this.UIWoodCount &&
                      techData.GetReqIron(nextTechLevel) <= this.UIIronCount;

        canElement = techData.GetReqWater(nextTechLevel) <= this.UserInfoData.WaterCount &&
                     techData.GetReqFire(nextTechLevel) <= this.UserInfoData.FireCount &&
                     techData.GetReqLight(nextTechLevel) <= this.UserInfoData.LightCount &&
                     techData.GetReqWind(nextTechLevel) <= this.UserInfoData.WindCount &&
                     techData.GetReqEarth(nextTechLevel) <= this.UserInfoData.EarthCount;

        bool reqTechCondition = CheckRequiredTechCondition(techData.ReqTechDict);

        canCondition = reqTechCondition;

        canResearch = reqTechCondition && canResource && canElement;
    }

    /// <summary>
    /// Checks only building and tech prerequisites; resource costs are not part of this check.
    /// </summary>
    public bool CheckCanDrillArmUnit(ArmUnitData armUnitData)
    {
        bool reqBuildingCondition = CheckRequiredBuildingCondition(armUnitData.ReqBuildingDict);
        bool reqTechCondition = CheckRequiredTechCondition(armUnitData.ReqTechDict);

        return reqBuildingCondition && reqTechCondition;
    }

    /// <summary>
    /// An empty view dictionary counts as satisfied. Buildings go through the all-must-pass
    /// required check, while techs use the any-one-passes view check.
    /// </summary>
    public bool CheckCanViewDrillArmUnit(ArmUnitData armUnitData)
    {
        bool buildingCondition = armUnitData.ViewBuildingDict.Count == 0 ? true : CheckRequiredBuildingCondition(armUnitData.ViewBuildingDict);
        bool techCondition = armUnitData.ViewTechDict.Count == 0 ? true : CheckViewTechCondition(armUnitData.ViewTechDict);

        return buildingCondition && techCondition;
    }

    /// <summary>
    /// The parameterless callback runs first, then the one that takes the land. Only after both are
    /// the completion action and the prosperity and building-level quest checks run.
    /// landData.Building is read for its name, so the land must hold a building.
    /// </summary>
    public void DoBuildingComplete(LandData landData)
    {
        if (this.BuildingCompleteCallBack != null)
        {
            this.BuildingCompleteCallBack();
        }

        if (this.BuildingCompleteCallBackWithParam != null)
        {
            this.BuildingCompleteCallBackWithParam(landData);
        }

        GL.Inst.CompleteAction(GLEnum.CompleteType.Building, landData.Building.Name);

        this.m_UserInfoData.CheckQuestEndCondition(GLEnum.QuestEndType.Prosperity, GLEnum.QuestEndType.BuildingLevel);
    }

    /// <summary>
    /// Mirrors building completion for research: callbacks, then the completion action with the
    /// tech name, then a tech-level quest check.
    /// </summary>
    public void DoResearchComplete(TechnologyData techData)
    {
        if (this.ResearchCompleteCallBack != null)
        {
            this.ResearchCompleteCallBack();
        }

        if (this.ResearchCompleteCallBackWithParam != null)
        {
            this.ResearchCompleteCallBackWithParam(techData);
        }

        GL.Inst.CompleteAction(GLEnum.CompleteType.Research, techData.Name);

        this.m_UserInfoData.CheckQuestEndCondition(GLEnum.QuestEndType.TechLevel);
    }

    /// <summary>
    /// Reuses the research callbacks, since a level change in either direction refreshes the same
    /// listeners. Instead of a completion action, it shows a localized message formatted with the
    /// tech name.
    /// </summary>
    public void DoLevelDownTechComplete(TechnologyData techData)
    {
        if (this.ResearchCompleteCallBack != null)
        {
            this.ResearchCompleteCallBack();
        }

        if (this.ResearchCompleteCallBackWithParam != null)
        {
            this.ResearchCompleteCallBackWithParam(techData);
        }

        GL.Inst.ShowInstantMessage(string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.DownTechCompleteMessage), techData.Name));

        this.m_UserInfoData.CheckQuestEndCondition(GLEnum.QuestEndType.TechLevel);
    }

    /// <summary>
    /// Fires no callbacks; it only reports the action and re-checks unit quests.
    /// </summary>
    public void DoArmUnitDrillComplete(ArmUnitData unitData)
    {
        GL.Inst.CompleteAction(GLEnum.CompleteType.ArmUnitDrill, unitData.Name);

        this.m_UserInfoData.CheckQuestEndCondition(GLEnum.QuestEndType.ArmUnit);
    }

    /// <summary>
    /// Moves the healed amount from injured to ready by adding count to one and minus count to the
    /// other, so the combined total is unchanged. Listeners are notified afterwards.
    /// </summary>
    public void DoArmUnitHealingComplete(int unitType, long count)
    {
        this.AddArmUnitCount(unitType, count);
        this.AddArmUnitInjuredCount(unitType, -count);

        if (this.ArmUnitCountUpdatedCallBack != null)
        {
            this.ArmUnitCountUpdatedCallBack();
        }
    }

    /// <summary>
    /// count is the hero's new total for this unit type, not an amount to add. The garrison gets
    /// whatever is left of the combined pool, which newTerritoryUnitCount holds. For
    /// example, garrison 100 and hero 20 with count 50: pool 120, hero +30 to 50, garrison set to
    /// 70. A count above the pool leaves the garrison negative.
    /// </summary>
    public void DeployHeroArmUnit(long heroHiredID, int unitType, long count)
    {
        TerritoryHeroData heroData = GetHeroData(heroHiredID);

        // The pool must be read before either count changes, because both adjustments below depend
        // on the old values.
        long unitCount = this.GetArmUnitCount(unitType) + heroData.GetArmUnitCount(unitType);
        long newTerritoryUnitCount = unitCount - count;

        // Adding the difference between the target and the current amount leaves the hero holding
        // exactly count.
        heroData.AddArmUnitCount(unitType, count - heroData.GetArmUnitCount(unitType));
        // The same difference trick sets the garrison to whatever remains of the pool.
        this.AddArmUnitCount(unitType, newTerritoryUnitCount - this.GetArmUnitCount(unitType));

        if (this.ArmUnitCountUpdatedCallBack != null)
        {
            this.ArmUnitCountUpdatedCallBack();
        }
    }

    /// <summary>
    /// The hero's units are cleared and replaced with the given counts. The garrison only gains the
    /// unsetUnitDict amounts; nothing here subtracts the units given to the hero, and no callback
    /// is fired.
    /// </summary>
    public void DeployHeroArmUnitList(long heroHiredID, Dictionary<int, long> armUnitDict, Dictionary<int, long> unsetUnitDict)
    {
        TerritoryHeroData heroData = GetHeroData(heroHiredID);
        heroData.ClearArmUnitList();

        foreach (KeyValuePair<int, long> pair in armUnitDict)
        {
            heroData.SetArmUnitCount(pair.Key, pair.Value);
        }

        foreach (KeyValuePair<int, long> pair in unsetUnitDict)
        {
            this.AddArmUnitCount(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// -1 stands for no commander, which skips the commander and formation stage.
    /// </summary>
    public long GetUnitBuffHitPoint(ArmUnitData armUnit, bool withItem)
    {
        return GetUnitBuffHitPoint(-1, armUnit, withItem, null, false);
    }
    /// <summary>
    /// Stages: (base + tech plus) × (1 + tech ratio). With a commander: (value + commander plus +
    /// formation plus) × (1 + their ratios). Then the guild multiplier and the item multiplier,
    /// then floor. Example: base 100, tech +10 and 0.1 → 121; commander +9 and 0.1 → 143; guild 1 →
    /// 143; item 0.2 → 171.6 → 171.
    /// </summary>
    public long GetUnitBuffHitPoint(long commanderHiredID, ArmUnitData armUnit, bool withItem, HeroCorpsData corpsData, bool withCorps)
    {
        double result = armUnit.HitPoint;
        double applyValue = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusHitPoint, armUnit.UnitType);
        double ratio = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.IncreasingHitPoint, armUnit.UnitType);

        result = (result + applyValue) * (1 + ratio);

        // Cleared so the commander stage adds only commander and formation values, not the tech
        // values again.
        applyValue = 0;
        ratio = 0;

        TerritoryHeroData commanderData = null;

        if (commanderHiredID != -1)
        {
            commanderData = GetHeroData(commanderHiredID);
        }

        if (commanderData != null)
        {
            applyValue += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusHitPoint, armUnit.UnitType, commanderData);
            ratio += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.IncreasingHitPoint, armUnit.UnitType, commanderData);

            // Here formation bonuses apply only when a commander is present, unlike the attack
            // calculation.
            if (corpsData != null && withCorps)
            {
                FormationData formationData = DM.Inst.GetFormationData((GLEnum.HeroFormation)corpsData.FormationID);

                if (formationData != null)
                {
                    applyValue += formationData.GetEffectData(GLEnum.BuffEffectType.PlusHitPoint, armUnit.UnitType);
                    ratio += formationData.GetEffectData(GLEnum.BuffEffectType.IncreasingHitPoint, armUnit.UnitType);
                }
            }

            result = (result + applyValue) * (1 + ratio);
        }

        // The guild value is used directly as a factor, not as 1 plus a ratio.
        result *= DM.Inst.GuildData.GetIncreasingHitPointEffectValue(armUnit.UnitType);

        if (withItem)
        {
            ratio = GetItemUsingCount(GLEnum.ShopItemType.IncreasingUnitHitPoint, false);
            result *= (1 + ratio);
        }

        return (long)Math.Floor(result);
    }

    /// <summary>
    /// Calls the hero overload with no commander, so only tech, guild and item bonuses apply.
    /// </summary>
    public long GetUnitBuffAttackPoint(ArmUnitData armUnit, bool withItem)
    {
        return GetUnitBuffAttackPoint((TerritoryHeroData)null, armUnit, withItem, null, false);
    }
    /// <summary>
    /// Turns a hired ID into hero data; -1 leaves the commander null.
    /// </summary>
    public long GetUnitBuffAttackPoint(long commanderHiredID, ArmUnitData armUnit, bool withItem, HeroCorpsData corpsData, bool withCorps)
    {
        TerritoryHeroData commanderData = null;

        if (commanderHiredID != -1)
        {
            commanderData = GetHeroData(commanderHiredID);
        }

        return GetUnitBuffAttackPoint(commanderData, armUnit, withItem, corpsData, withCorps);
    }
    /// <summary>
    /// Same stage layout as hit points, but corps and formation bonuses apply even without a
    /// commander, and commanders add a section stat ratio. Example: base 50 with no tech; commander
    /// ratio 0.1, section stat 0.05, same section with a master buff of 0.1 → ratio 0.25 → 62.5;
    /// guild 1 → floor 62.
    /// </summary>
    public long GetUnitBuffAttackPoint(TerritoryHeroData commanderHero, ArmUnitData armUnit, bool withItem, HeroCorpsData corpsData, bool withCorps)
    {
        double result = armUnit.AttackPoint;
        double applyValue = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusATKPoint, armUnit.UnitType);
        double ratio = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.IncreasingATKPoint, armUnit.UnitType);


        result = (result + applyValue) * (1 + ratio);

        applyValue = 0;
        ratio = 0;

        if (commanderHero != null)
        {
            applyValue += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusATKPoint, armUnit.UnitType, commanderHero);
            ratio += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.IncreasingATKPoint, armUnit.UnitType, commanderHero);

            // The section coefficient is looked up for the unit's section and valued with the
            // commander's stats. A matching commander section also adds the master section attack
            // buff.
            HeroSectionData sectionData = DM.Inst.GetHeroSectionData(armUnit.SectionType, GLEnum.HeroStatCoefType.BattlePassiveCoef);
            if (armUnit.SectionType == commanderHero.SectionType)
            {
                ratio += DM.Inst.ManageData.MasterHeroArmSectionATKBuff + sectionData.GetStatValue(commanderHero);
            }
            else
            {
                ratio += sectionData.GetStatValue(commanderHero);
            }
        }

        if (corpsData != null && withCorps)
        {
            // Transport units get no corps arm section buff, although formation effects still
            // apply to them.
            if (armUnit.SectionType != GLEnum.ArmSectionType.Transport)
            {
                ratio += corpsData.GetArmSectionBuffData(armUnit.SectionType);
            }

            FormationData formationData = DM.Inst.GetFormationData((GLEnum.HeroFormation)corpsData.FormationID);

            if (formationData != null)
            {
                applyValue += formationData.GetEffectData(GLEnum.BuffEffectType.PlusATKPoint, armUnit.UnitType);
                ratio += formationData.GetEffectData(GLEnum.BuffEffectType.IncreasingATKPoint, armUnit.UnitType);
            }
        }

        // Runs whether or not a commander or corps added anything; with all zeros it leaves the
        // value unchanged.
        result = (result + applyValue) * (1 + ratio);

        result *= DM.Inst.GuildData.GetIncreasingATKPointEffectValue(armUnit.UnitType);

        if (withItem)
        {
            ratio = GetItemUsingCount(GLEnum.ShopItemType.IncreasingUnitAttackPoint, false);
            result *= (1 + ratio);
        }

        return (long)Math.Floor(result);
    }


    /// <summary>
    /// Sums the buff value of every learned commander-buff skill that has this effect type and
    /// targets this unit type, then adds equipment effects. Each skill value is rounded to 3
    /// decimal places first, so 0.12345 contributes 0.123. A null hero gives 0.
    /// </summary>
    private double GetCommanderBuffUnitValue(GLEnum.BuffEffectType effectType, int unitType, TerritoryHeroData commanderHero)
    {
        double result = 0;

        int factPlace = 3;

        if (commanderHero != null)
        {
            HeroSkillData skillData = null;
            HeroSkillData.BuffEffectData buffData = null;

            foreach (TerritoryHeroData.LearnedSkillData data in commanderHero.GetLearnedSkillPropertyDataList(true))
            {
                skillData = data.HeroSkillData;
                if (skillData != null && skillData.SkillType == GLEnum.HeroSkillType.HeroCommanderBuff)
                {
                    buffData = skillData.GetBuffEffectData(effectType);
                    if (buffData != null && skillData.HasEffecteeData(unitType))
                    {
                        result += Math.Round(buffData.BuffEffectValue, factPlace);
                    }
                }
            }

            result += commanderHero.GetEquipUnitEffectValue(effectType, unitType);
        }
        return result;
    }
    /// <summary>
    /// Light armor combines the general armor effects with the light-specific ones at every stage.
    /// There is no guild multiplier, unlike hit points and attack. Formation bonuses need a
    /// commander, and the item bonus uses the armor item shared with heavy armor.
    /// </summary>
    public long GetUnitBuffLightArmorPoint(TerritoryHeroData commanderHero, ArmUnitData armUnit, bool withItem, HeroCorpsData corpsData, bool withCorps)
    {
        double result = armUnit.LightArmorPoint;
        double applyValue = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusArmorPoint, armUnit.UnitType);
        applyValue += GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusLArmorPoint, armUnit.UnitType);
        double ratio = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.IncreasingArmorPoint, armUnit.UnitType);
        ratio += GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.IncreasingLArmorPoint, armUnit.UnitType);

        result = (result + applyValue) * (1 + ratio);

        applyValue = 0;
        ratio = 0;

        if (commanderHero != null)
        {
            applyValue += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusArmorPoint, armUnit.UnitType, commanderHero);
            applyValue += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusLArmorPoint, armUnit.UnitType, commanderHero);
            ratio += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.IncreasingArmorPoint, armUnit.UnitType, commanderHero);
            ratio += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.IncreasingLArmorPoint, armUnit.UnitType, commanderHero);

            if (corpsData != null && withCorps)
            {
                FormationData formationData = DM.Inst.GetFormationData((GLEnum.HeroFormation)corpsData.FormationID);

                if (formationData != null)
                {
                    applyValue += formationData.GetEffectData(GLEnum.BuffEffectType.PlusArmorPoint, armUnit.UnitType);
                    applyValue += formationData.GetEffectData(GLEnum.BuffEffectType.PlusLArmorPoint, armUnit.UnitType);
                    ratio += formationData.GetEffectData(GLEnum.BuffEffectType.IncreasingArmorPoint, armUnit.UnitType);
                    ratio += formationData.GetEffectData(GLEnum.BuffEffectType.IncreasingLArmorPoint, armUnit.UnitType);
                }
            }
        }

        result = (result + applyValue) * (1 + ratio);

        if (withItem)
        {
            ratio = GetItemUsingCount(GLEnum.ShopItemType.IncreasingUnitArmorPoint, false);
            result *= (1 + ratio);
        }

        return (long)Math.Floor(result);
    }
    /// <summary>
    /// Mirror of the light armor calculation with the heavy-specific effect types. It also shares
    /// the general armor effects and the armor item multiplier.
    /// </summary>
    public long GetUnitBuffHeavyArmorPoint(TerritoryHeroData commanderHero, ArmUnitData armUnit, bool withItem, HeroCorpsData corpsData, bool withCorps)
    {
        double result = armUnit.HeavyArmorPoint;
        double applyValue = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusArmorPoint, armUnit.UnitType);
        applyValue += GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.PlusHArmorPoint, armUnit.UnitType);
        double ratio = GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.IncreasingArmorPoint, armUnit.UnitType);
        ratio += GetUnitBuffEffectValueTech(GLEnum.BuffEffectType.IncreasingHArmorPoint, armUnit.UnitType);


        result = (result + applyValue) * (1 + ratio);

        applyValue = 0;
        ratio = 0;

        if (commanderHero != null)
        {
            applyValue += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusArmorPoint, armUnit.UnitType, commanderHero);
            applyValue += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.PlusHArmorPoint, armUnit.UnitType, commanderHero);
            ratio += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.IncreasingArmorPoint, armUnit.UnitType, commanderHero);
            ratio += GetCommanderBuffUnitValue(GLEnum.BuffEffectType.IncreasingHArmorPoint, armUnit.UnitType, commanderHero);

            if (corpsData != null && withCorps)
            {
                FormationData formationData = DM.Inst.GetFormationData((GLEnum.HeroFormation)corpsData.FormationID);

                if (formationData != null)
                {
                    applyValue += formationData.GetEffectData(GLEnum.BuffEffectType.PlusArmorPoint, armUnit.UnitType);
                    applyValue += formationData.GetEffectData(GLEnum.BuffEffectType.PlusHArmorPoint, armUnit.UnitType);
                    ratio += formationData.GetEffectData(GLEnum.BuffEffectType.IncreasingArmorPoint, armUnit.UnitType);
                    ratio += formationData.GetEffectData(GLEnum.BuffEffectType.IncreasingHArmorPoint, armUnit.UnitType);
                }
            }
        }

        result = (result + applyValue) * (1 + ratio);

        if (withItem)
        {
            ratio = GetItemUsingCount(GLEnum.ShopItemType.IncreasingUnitArmorPoint, false);
            result *= (1 + ratio);
        }

        return (long)Math.Floor(result);
    }
}

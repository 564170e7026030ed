/*
 * Holds the fixed definition of one technology: its category, localized text IDs, base resource
 * and time costs, growth rates, prerequisite, visible and hidden tech conditions, and buff
 * effects. The record constructor copies scalar fields from a decoded TechData record and passes
 * each list entry through the Add methods, which keep the first entry for a key and log a warning
 * for any repeat. Per-level costs are the base cost times (1 + rate)^(level - 1), rounded up. Text
 * properties look up their localized string on every read. Sorting reads the current territory's
 * research state, while equality and hashing use only TechType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sorting compares this instance with another. The IEqualityComparer methods use only their two
/// arguments, so any instance can serve as the comparer for a set or dictionary keyed by TechType.
/// </summary>
public class TechnologyData  : IComparable<TechnologyData>
    , IEqualityComparer<TechnologyData>
{
    //科技码
    private int m_TechnologyType;
    /// <summary>
    /// Set by casting the record's integer, and the cast does not check that the value is a defined
    /// member of the enum.
    /// </summary>
    private GLEnum.TechCategory m_TechCategory;

    //名称ID
    private long m_NameFmID;
    //描述ID
    private long m_DescriptionFmID;
    //档案图片名
    private string m_ProfileSpriteName;
    //Buff信息ID
    private long m_BuffInfoFmID;
    /// <summary>
    /// Only stored and exposed; the level-based cost methods below do not check targetLevel against
    /// it.
    /// </summary>
    private int m_MaxLevel;

    //需求资源类数据
    private long m_ReqGold;    //所需金币量
    private long m_ReqFood;    //所需食品量
    private long m_ReqWood;    //所需木材量
    private long m_ReqIron;    //所需铁材量
    private long m_ReqWater;
    private long m_ReqFire;
    private long m_ReqLight;
    private long m_ReqWind;
    private long m_ReqEarth;
    /// <summary>
    /// An int of seconds, while GetReqTime returns a long after scaling.
    /// </summary>
    private int m_ReqTime;      //所需研究时间(秒)

    //研究时间、资源增加率: 所需 = 原始 * (1 + IncRate)^(level-1)
    private float m_ResIncRate;         //所需资源增加率
    /// <summary>
    /// A rate of 0 keeps the cost the same at every level; a rate between -1 and 0 makes each level
    /// cheaper than the last.
    /// </summary>
    private float m_TimeIncRate;        //所需时间增加率

    //科技繁荣度
    private int m_TechProsperity;
    //研究要求前提科技码列表：类型_所需等级
    private Dictionary<int, int> m_ReqTechDict;
    //研究可见科技码列表：类型_所需等级
    private Dictionary<int, int> m_ViewTechDict;
    //研究不可见科技码列表：类型_所需等级
    private Dictionary<int, int> m_HideTechDict;

    //Buff效果
    private Dictionary<GLEnum.BuffEffectType, double> m_EffectDict;
    //Buff受影响：部队数据码列表
    private List<int> m_EffecteeList;
    //每级Buff效果描述：Keys:buffLevel Value:FmDescID
    private Dictionary<int, long> m_EffectDescDict;

    /// <summary>
    /// Leaves every scalar at its default (0, or null for the sprite name) and only creates the
    /// empty collections, so the Add methods can fill it without null checks.
    /// </summary>
    public TechnologyData()
    {
        m_ReqTechDict = new Dictionary<int, int>();
        m_ViewTechDict = new Dictionary<int, int>();
        m_HideTechDict = new Dictionary<int, int>();
        m_EffectDict = new Dictionary<GLEnum.BuffEffectType, double>();
        m_EffecteeList = new List<int>();
        m_EffectDescDict = new Dictionary<int, long>();
    }

    /// <summary>
    /// The collections must exist before the loops below, because each Add method calls ContainsKey
    /// or Contains on them.
    /// </summary>
    public TechnologyData(JStruct.TechCodeData.TechData techData)
    {
        m_ReqTechDict = new Dictionary<int, int>();
        m_ViewTechDict = new Dictionary<int, int>();
        m_HideTechDict = new Dictionary<int, int>();
        m_EffectDict = new Dictionary<GLEnum.BuffEffectType, double>();
        m_EffecteeList = new List<int>();
        m_EffectDescDict = new Dictionary<int, long>();

        m_TechnologyType = techData.TechType;
        m_TechCategory = (GLEnum.TechCategory)techData.TechCategory;

        m_NameFmID = techData.NameFmID;
        m_DescriptionFmID = techData.DescriptionFmID;
        m_ProfileSpriteName = techData.ProfileSpriteName;
        m_BuffInfoFmID = techData.BuffInfoFmID;
        m_MaxLevel = techData.MaxLevel;

        m_ReqGold = techData.ReqGold;
        m_ReqFood = techData.ReqFood;
        m_ReqWood = techData.ReqWood;
        m_ReqIron = techData.ReqIron;
        m_ReqWater = techData.ReqWater;
        m_ReqFire = techData.ReqFire;
        m_ReqLight = techData.ReqLight;
        m_ReqWind = techData.ReqWind;
        m_ReqEarth = techData.ReqEarth;
        m_ReqTime = techData.ReqTime;

        m_ResIncRate = techData.ResIncRate;
        m_TimeIncRate = techData.TimeIncRate;

        m_TechProsperity = techData.TechProsperity;

        //研究前提
        foreach (var ReqTech in techData.ReqTechList)
        {
            // Going through the Add method means a tech type repeated in the record keeps its
            // first level and logs a warning, where Dictionary.Add would throw.
            AddReqTechData(ReqTech.TechType, ReqTech.TechLevel);
        }
        //研究可见
        foreach (var ViewTech in techData.ViewTechList)
        {
            AddViewTechData(ViewTech.TechType, ViewTech.TechLevel);
        }
        //研究不可见
        foreach (var HideTech in techData.HideTechList)
        {
            AddHideTechData(HideTech.TechType, HideTech.TechLevel);
        }

        //Buff效果
        foreach (var Effect in techData.EffectList)
        {
            // A repeated effect type keeps its first value; later values for that type are dropped
            // with a warning.
            AddEffectData(Effect.EffectType, Effect.EffectValue);
        }
        //Buff效果描述
        foreach (JStruct.TechCodeData.TechData.EffectDesc effectDesc in techData.EffectDescList)
        {
            // Keyed by buff level, so GetEffectDescData can find the description for a given
            // level.
            AddEffectDescData(effectDesc.Level, effectDesc.DescriptionFmID);
        }

        //Buff效果施加单位列表
        foreach (var effectee in techData.EffecteeArmUnitList)
        {
            // Duplicate unit types are dropped, so the list holds each arm unit type at most once.
            AddEffecteeData(effectee);
        }
    }

    /// <summary>
    /// 科技类型
    /// </summary>
    public int TechType
    {
        get
        {
            return m_TechnologyType;
        }
    }

    /// <summary>
    /// 领域
    /// </summary>
    public GLEnum.TechCategory Category
    {
        get
        {
            return m_TechCategory;
        }
    }

    /// <summary>
    /// 名称ID
    /// </summary>
    public long NameFmID
    {
        get
        {
            return m_NameFmID;
        }
    }

    /// <summary>
    /// 科技名称
    /// </summary>
    public string Name
    {
        get
        {
            // The string is fetched on every read and not cached, so a change in the active
            // strings shows up without rebuilding this object.
            return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFmID);
        }
    }

    /// <summary>
    /// 描述ID
    /// </summary>
    public long DescriptionFmID
    {
        get
        {
            return m_DescriptionFmID;
        }
    }

    /// <summary>
    /// 科技描述
    /// </summary>
    public string Description
    {
        get
        {
            return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID);
        }
    }

    /// <summary>
    /// 档案图片名
    /// </summary>
    public string ProfileSpriteName
    {
        get
        {
            return m_ProfileSpriteName;
        }
    }

    /// <summary>
    /// BuffInfoID
    /// </summary>
    public long BuffInfoFmID
    {
        get
        {
            return m_BuffInfoFmID;
        }
    }

    /// <summary>
    /// Buff描述
    /// </summary>
    public string BuffInfo
    {
        get
        {
            return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_BuffInfoFmID);
        }
    }

    /// <summary>
    /// 最大等级
    /// </summary>
    public int MaxLevel
    {
        get
        {
            return m_MaxLevel;
        }
    }

    /// <summary>
    /// 所需金币量
    /// </summary>
    public long ReqGold
    {
        get
        {
            return m_ReqGold;
        }
    }

    /// <summary>
    /// 所需食品量
    /// </summary>
    public long ReqFood
    {
        get
        {
            return m_ReqFood;
        }
    }

    /// <summary>
    /// 所需木材量
    /// </summary>
    public long ReqWood
    {
        get
        {
            return m_ReqWood;
        }
    }

    /// <summary>
    /// 所需铁材量
    /// </summary>
    public long ReqIron
    {
        get
        {
            return m_ReqIron;
        }
    }
    /// <summary>
    /// 所需水量
    /// </summary>
    public long ReqWater
    {
        get
        {
            return m_ReqWater;
        }
    }
    /// <summary>
    /// 所需火量
    /// </summary>
    public long ReqFire
    {
        get
        {
            return m_ReqFire;
        }
    }
    /// <summary>
    /// 所需光
    /// </summary>
    public long ReqLight
    {
        get
        {
            return m_ReqLight;
        }
    }
    /// <summary>
    /// 所需风
    /// </summary>
    public long ReqWind
    {
        get
        {
            return m_ReqWind;
        }
    }
    /// <summary>
    /// 所需土
    /// </summary>
    public long ReqEarth
    {
        get
        {
            return m_ReqEarth;
        }
    }
    /// <summary>
    /// 所需研究时间(秒)
    /// </summary>
    public int ReqTime
    {
        get
        {
            return m_ReqTime;
        }
    }

    /// <summary>
    /// 所需资源增加率
    /// 级数1：100%；级数2：所需*(1+IncRate)^1；级数3：所需*(1+IncRate)^2；级数4：所需*(1+IncRate)^3；级数5：所需*(1+IncRate)^4
    /// </summary>
    public float ResIncRate
    {
        get
        {
            return m_ResIncRate;
        }
    }

    /// <summary>
    /// 所需研究时间增加率
    /// 级数1：100%；级数2：所需*(1+IncRate)^1；级数3：所需*(1+IncRate)^2；级数4：所需*(1+IncRate)^3；级数5：所需*(1+IncRate)^4
    /// </summary>
    public float TimeIncRate
    {
        get
        {
            return m_TimeIncRate;
        }
    }

    /// <summary>
    /// 科技繁荣度
    /// </summary>
    public int TechProsperity
    {
        get
        {
            return m_TechProsperity;
        }
    }

    /// <summary>
    /// 研究要求前提科技码列表：类型_所需等级
    /// </summary>
    public Dictionary<int, int> ReqTechDict
    {
        get
        {
            // Returns the dictionary field itself, so a caller that changes it changes this
            // definition for everyone holding the same object.
            return m_ReqTechDict;
        }
    }

    /// <summary>
    /// 研究可见科技码列表：类型_所需等级
    /// </summary>
    public Dictionary<int, int> ViewTechDict
    {
        get
        {
            return m_ViewTechDict;
        }
    }

    /// <summary>
    /// 研究不可见科技码列表：类型_所需等级
    /// </summary>
    public Dictionary<int, int> HideTechDict
    {
        get
        {
            return m_HideTechDict;
        }
    }

    /// <summary>
    /// 添加研究要求前提科技码数据
    /// 每解码器返回1个前提科技前一次调用AddReqTechData()
    /// </summary>
    public void AddReqTechData(int type, int data)
    {
        // If the key is already present, the first level is kept, the new one is ignored and only
        // a warning is logged; nothing is thrown.
        if (m_ReqTechDict.ContainsKey(type))
        {
            GL.Inst.DebugLogWarning(
                "TechnologyData::AddReqTechData(" + type + ") key has already existed!");
        }
        else
        {
            m_ReqTechDict.Add(type, data);
        }
    }

    /// <summary>
    /// 添加研究可见科技码数据
    /// 每解码器返回1个可见科技前一次调用AddViewTechData()
    /// </summary>
    public void AddViewTechData(int type, int data)
    {
        // Same rule as the prerequisite list: the first entry for a type wins.
        if (m_ViewTechDict.ContainsKey(type))
        {
            GL.Inst.DebugLogWarning(
                "TechnologyData::AddViewTechData(" + type + ") key has already existed!");
        }
        else
        {
            m_ViewTechDict.Add(type, data);
        }
    }

    /// <summary>
    /// 添加研究不可见科技码数据
    /// 每解码器返回1个不可见科技前一次调用AddHideTechData()
    /// </summary>
    public void AddHideTechData(int type, int data)
    {
        // Same rule again: a repeated type keeps its first level and only logs a warning.
        if (m_HideTechDict.ContainsKey(type))
        {
            GL.Inst.DebugLogWarning(
                "TechnologyData::AddHideTechData(" + type + ") key has already existed!");
        }
        else
        {
            m_HideTechDict.Add(type, data);
        }
    }

    /// <summary>
    /// 添加科技Buff效果数据
    /// 每解码器返回1个Buff效果前一次调用AddEffectData()
    /// </summary>
    public void AddEffectData(GLEnum.BuffEffectType type, double data)
    {
        // Duplicate effect types are rejected in the same way, so each BuffEffectType maps to
        // exactly one value.
        if (m_EffectDict.ContainsKey(type))
        {
            GL.Inst.DebugLogWarning(
                "TechnologyData::AddEffectData(" + type + ") key has already existed!");
        }
        else
        {
            m_EffectDict.Add(type, data);
        }
    }

    /// <summary>
    /// 获取预览科技Buff效果数据
    /// </summary>
    public double GetEffectData(GLEnum.BuffEffectType type)
    {
        // An effect type with no entry returns 0, so a caller cannot tell a missing effect from
        // one set to 0.
        double data = 0;
        m_EffectDict.TryGetValue(type, out data);
        return data;
    }

    /// <summary>
    /// 添加科技Buff作用单位数据
    /// 每解码器返回1个单位前一次调用AddEffecteeData()
    /// </summary>
    public void AddEffecteeData(int armUnitType)
    {
        // List.Contains is a linear scan, which keeps the list free of duplicates at a cost that
        // grows with its length.
        if (m_EffecteeList.Contains(armUnitType))
        {
            GL.Inst.DebugLogWarning(
                "TechnologyData::AddEffecteeData(" + armUnitType + ") key has already existed!");
        }
        else
        {
            m_EffecteeList.Add(armUnitType);
        }
    }

    /// <summary>
    /// 是否有Buff作用单位数据
    /// </summary>
    public bool HasEffecteeData(int armUnitType)
    {
        // Membership test on the arm unit types collected from the record; an empty list returns
        // false for every unit.
        return m_EffecteeList.Contains(armUnitType);
    }

    /// <summary>
    /// 添加科技Buff效果描述数据
    /// 每解码器返回1个效果描述前一次调用AddEffectDescData()
    /// </summary>
    public void AddEffectDescData(int buffLevel, long data)
    {
        if (m_EffectDescDict.ContainsKey(buffLevel))
        {
            GL.Inst.DebugLogWarning(
                "TechnologyData::AddEffectDescData(" + buffLevel + ") key has already existed!");
        }
        else
        {
            m_EffectDescDict.Add(buffLevel, data);
        }
    }

    /// <summary>
    /// 获取科技Buff效果描述数据
    /// </summary>
    public string GetEffectDescData(int buffLevel)
    {
        // When the level has no entry, TryGetValue sets id to 0 and replaces the -1, so
        // GetFormatContents is then called with 0.
        long id = -1;
        m_EffectDescDict.TryGetValue(buffLevel, out id);
        return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(id);
    }

    /// <summary>
    /// 获取等级对应的：所需金币
    /// </summary>
    public long GetReqGold(int targetLevel)
    {
        // ReqGold is a long multiplied by a float, so the product is a float, then rounded up and
        // cast back. Example: base 101, ResIncRate 0.5, targetLevel 3 gives 101 * 1.5^2 = 227.25,
        // which becomes 228.
        return (long)Math.Ceiling(ReqGold * GetResIncRate(targetLevel));
    }

    /// <summary>
    /// 获取等级对应的：所需食品
    /// </summary>
    public long GetReqFood(int targetLevel)
    {
        // Same formula as gold, using the resource rate and rounding up.
        return (long)Math.Ceiling(ReqFood * GetResIncRate(targetLevel));
    }

    /// <summary>
    /// 获取等级对应的：所需木材
    /// </summary>
    public long GetReqWood(int targetLevel)
    {
        return (long)Math.Ceiling(ReqWood * GetResIncRate(targetLevel));
    }

    /// <summary>
    /// 获取等级对应的：所需铁材
    /// </summary>
    public long GetReqIron(int targetLevel)
    {
        return (long)Math.Ceiling(ReqIron * GetResIncRate(targetLevel));
    }

    /// <summary>
    /// Uses the same shared ResIncRate as the other resources; there is no separate rate per
    /// resource.
    /// </summary>
    public long GetReqWater(int targetLevel)
    {
        return (long)Math.Ceiling(ReqWater * GetResIncRate(targetLevel));
    }

    public long GetReqFire(int targetLevel)
    {
        return (long)Math.Ceiling(ReqFire * GetResIncRate(targetLevel));
    }

    public long GetReqLight(int targetLevel)
    {
        return (long)Math.Ceiling(ReqLight * GetResIncRate(targetLevel));
    }

    public long GetReqWind(int targetLevel)
    {
        return (long)Math.Ceiling(ReqWind * GetResIncRate(targetLevel));
    }

    public long GetReqEarth(int targetLevel)
    {
        return (long)Math.Ceiling(ReqEarth * GetResIncRate(targetLevel));
    }

    /// <summary>
    /// 获取等级对应的：所需研究时间
    /// </summary>
    public long GetReqTime(int targetLevel)
    {
        // Uses TimeIncRate, not ResIncRate. Example: ReqTime 60, TimeIncRate 0.5, targetLevel 2
        // gives 60 * 1.5 = 90 seconds.
        return (long)Math.Ceiling(ReqTime * GetTimeIncRate(targetLevel));
    }

    /// <summary>
    /// 获取等级对应的：研究资源增加率
    /// </summary>
    public float GetResIncRate(int targetLevel)
    {
        // Level 1 has exponent 0, so the factor is 1 and the base cost is used unchanged. Level 0
        // gives 1 / (1 + rate), which is below the base for a positive rate.
        return Mathf.Pow(1 + ResIncRate, targetLevel - 1);
    }

    /// <summary>
    /// 获取等级对应的：研究时间增加率
    /// </summary>
    public float GetTimeIncRate(int targetLevel)
    {
        // Computed the same way as GetResIncRate, but with the time rate.
        return Mathf.Pow(1 + TimeIncRate, targetLevel - 1);
    }

    /// <summary>
    /// Sorts in this order: research status (Building, then Completed, then all others), then techs
    /// that can research their next level, then lower current level, then lower TechType. Each key
    /// is used only when all earlier keys are equal.
    /// </summary>
    public int CompareTo(TechnologyData other)
    {
        // Every key reads this territory, so DM.Inst.UserInfoData.CurrTerritoryData must be set
        // before any list of these is sorted.
        TerritoryData td = DM.Inst.UserInfoData.CurrTerritoryData;

        // 获取两个科技的研究状态
        var ltrd = td.GetResearchData(TechType);
        var rtrd = td.GetResearchData(other.TechType);
        // A tech with no research record counts as None, so it sorts with idle techs instead of
        // failing on null.
        GLEnum.BuildingStatus lbs = ltrd == null ? GLEnum.BuildingStatus.None : ltrd.ResearchStatus;
        // A tech with no research record counts as None here, so it ranks with the 99 group in
        // ResearchStatusOrder.
        GLEnum.BuildingStatus rbs = rtrd == null ? GLEnum.BuildingStatus.None : rtrd.ResearchStatus;

        if (lbs != rbs)
        {
            return ResearchStatusOrder(lbs).CompareTo(ResearchStatusOrder(rbs));
        }

        // 获取两个科技的可研究性
        bool lrcu = td.CheckCanResearchNextLevel(this, false);
        bool rrcu = td.CheckCanResearchNextLevel(other, false);
        // Researchable techs map to 0 and sort before techs that cannot be researched, which map
        // to 1.
        if (lrcu != rrcu)
        {
            return ResearchableOrder(lrcu).CompareTo(ResearchableOrder(rrcu));
        }

        // 获取两个科技的等级
        int llv = td.GetTechnologyLevel(TechType);
        int rlv = td.GetTechnologyLevel(other.TechType);
        if (llv != rlv)
        {
            // The lower current level sorts first, so among otherwise equal techs the less
            // advanced ones come earlier.
            return llv.CompareTo(rlv);
        }

        // The final tie-break gives distinct tech types a fixed order and returns 0 only for the
        // same TechType. This agrees with Equals.
        return TechType.CompareTo(other.TechType);
    }

    /// <summary>
    /// Lower values sort first. Building is 0 and Completed is 1. Every other status, None
    /// included, shares 99 and is then ordered by the later keys.
    /// </summary>
    private int ResearchStatusOrder(GLEnum.BuildingStatus status)
    {
        int val = 0;
        switch (status)
        {
            case GLEnum.BuildingStatus.Building:
                val = 0;
                break;
            case GLEnum.BuildingStatus.Completed:
                val = 1;
                break;
            default:
                val = 99;
                break;
        }
        return val;
    }

    /// <summary>
    /// Maps true to 0 so that techs which can be researched sort ahead of those which cannot.
    /// </summary>
    private int ResearchableOrder(bool researchable)
    {
        return researchable ? 0 : 1;
    }

    /// <summary>
    /// Hashes only TechType, which matches Equals, so two definitions with the same type land in
    /// the same bucket; null hashes to 0.
    /// </summary>
    public int GetHashCode(TechnologyData co)
    {
        if (co == null)
        {
            return 0;
        }
        return co.TechType.GetHashCode();
    }

    /// <summary>
    /// Two definitions are equal when they are the same reference, or when both are non-null and
    /// share a TechType; every other field is ignored.
    /// </summary>
    public bool Equals(TechnologyData x1, TechnologyData x2)
    {
        //Check whether the compared objects reference the same data.
        if (object.ReferenceEquals(x1, x2))
        {
            return true;
        }
        //Check whether any of the compared objects is null.
        if (object.ReferenceEquals(x1, null) || object.ReferenceEquals(x2, null))
        {
            return false;
        }
        //Check whether the tech types are equal.
        return x1.TechType == x2.TechType;
    }
}

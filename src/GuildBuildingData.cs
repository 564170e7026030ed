/*
 * Holds the fixed definition of one guild building type, built from a JStruct code-data record. It
 * stores each level's resource costs, prerequisites and effect values, plus effect description
 * text IDs keyed by effect type and primary flag, the arm unit types each effect covers, and one
 * usage cost. The main constructor copies the scalar fields and passes every list entry through
 * Add helpers. These helpers key entries into dictionaries and, on a duplicate key, log a warning
 * and keep the first entry. Text properties resolve their format IDs through the local string
 * manager each time they are read. CompareTo ranks buildings using the player's current guild
 * state from DM.Inst.GuildData.
 */
using System;
using System.Collections.Generic;
using static GLEnum;

// 건물 데이터
public class GuildBuildingData : System.IComparable<GuildBuildingData>
{
    #region Integer
    /// <summary>
    /// Key used to look up this building's construction and level state in the guild data, and the
    /// final tie-breaker in CompareTo.
    /// </summary>
    private int m_BuildingType;
    private GuildBuildingCategory m_BuildingCategory;
    /// <summary>
    /// Copied as given from the source record; GetMaxLevel computes its value from the level keys
    /// instead, so the two can differ.
    /// </summary>
    private int m_MaxLevel;
    #endregion

    #region Long
    private long m_NameFmID;
    private long m_DescriptionFmID;
    #endregion
    #region string
    private string m_ProfileSpriteName;
    #endregion
    #region Dictionary
    /// <summary>
    /// Level number to LevelData; a repeated level keeps its first entry.
    /// </summary>
    private Dictionary<int, LevelData> m_LevelDataDict;
    /// <summary>
    /// Effect type to an inner map from the raw PrimaryEffectFlag value to a description format ID;
    /// GetEffectDesc reads inner key 1 for primary and 0 otherwise, so other flag values are stored
    /// but never read.
    /// </summary>
    private Dictionary<GuildBuffEffectType, Dictionary<int, long>> m_EffectDesc;
    /// <summary>
    /// Effect type to the arm unit type ids it applies to; AddEffecteeArmUnitData keeps each list
    /// free of repeats.
    /// </summary>
    private Dictionary<GuildBuffEffectType, List<int>> m_EffecteeDict;
    /// <summary>
    /// Only the last entry of UsingDataList is kept; stays null when that list is empty or when the
    /// parameterless constructor is used.
    /// </summary>
    private UsingData m_UsingData;
    #endregion

    /// <summary>
    /// Creates empty lookup maps so the query methods work without null checks; scalar fields stay
    /// zero and m_UsingData stays null.
    /// </summary>
    public GuildBuildingData()
    {
        m_LevelDataDict = new Dictionary<int, LevelData>();
        m_EffectDesc = new Dictionary<GuildBuffEffectType, Dictionary<int, long>>();
        m_EffecteeDict = new Dictionary<GuildBuffEffectType, List<int>>();
    }

    public GuildBuildingData(JStruct.GuildCodeData.GuildBuildingData guildBuildingData)
    {
        m_BuildingType = guildBuildingData.BuildingType;
        m_BuildingCategory = guildBuildingData.BuildingCategory;
        m_MaxLevel = guildBuildingData.MaxLevel;

        m_NameFmID = guildBuildingData.NameFmID;
        m_DescriptionFmID = guildBuildingData.DescriptionFmID;
        m_ProfileSpriteName = guildBuildingData.ProfileSpriteName;

        m_LevelDataDict = new Dictionary<int, LevelData>();
        foreach (JStruct.GuildCodeData.GuildBuildingData.LevelData levelData in guildBuildingData.LevelDataList)
        {
            AddLevelData(new LevelData(levelData));
        }

        m_EffectDesc = new Dictionary<GuildBuffEffectType, Dictionary<int, long>>();
        foreach (JStruct.GuildCodeData.GuildBuildingData.EffectDesc effectDesc in guildBuildingData.EffectDescList)
        {
            AddEffectDescData(effectDesc.EffectType, effectDesc.PrimaryEffectFlag, effectDesc.DescriptionFmID);
        }

        m_EffecteeDict = new Dictionary<GuildBuffEffectType, List<int>>();
        foreach (JStruct.GuildCodeData.GuildBuildingData.EffectArmUnit effectArmUnit in guildBuildingData.EffectArmUnitList)
        {
            AddEffecteeArmUnitData(effectArmUnit);
        }

        // Each pass replaces the previous value, so with several entries only the final one
        // remains.
        foreach (JStruct.GuildCodeData.GuildBuildingData.UsingData usingData in guildBuildingData.UsingDataList)
        {
            m_UsingData = new UsingData(usingData);
        }
    }

    #region Properties
    public int BuildingType { get { return m_BuildingType; } }
    public GuildBuildingCategory BuildingCategory { get { return m_BuildingCategory; } }
    public int MaxLevel { get { return m_MaxLevel; } }

    /// <summary>
    /// Write-only; Name reads the stored ID, so a new value shows on the next read of Name.
    /// </summary>
    public long NameFmID { set { m_NameFmID = value; } }
    /// <summary>
    /// Resolved on every read rather than cached, so the text follows the string manager's current
    /// contents.
    /// </summary>
    public string Name { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameFmID); } }

    public long DescriptionFmID { set { m_DescriptionFmID = value; } }
    public string Description { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); } }

    public string ProfileSpriteName { get { return m_ProfileSpriteName; } set { m_ProfileSpriteName = value; } }
    public Dictionary<int, LevelData> LevelDataDict { get { return m_LevelDataDict; } }

    public UsingData UsingDataInfo { get { return m_UsingData; } }
    #endregion

    #region LevelDataList
    /// <summary>
    /// Returns null when no data exists for that level, so callers must check before use.
    /// </summary>
    public LevelData GetLevelData(int level)
    {
        LevelData levelData = null;
        m_LevelDataDict.TryGetValue(level, out levelData);
        return levelData;
    }

    /// <summary>
    /// Scans the level keys for the largest one, starting from 0. Keys {1, 2, 5} give 5; an empty
    /// map, or one with only negative keys, gives 0.
    /// </summary>
    public int GetMaxLevel()
    {
        var maxLevel = 0;
        var enu = m_LevelDataDict.Keys.GetEnumerator();
        while (enu.MoveNext())
        {
            maxLevel = Math.Max(enu.Current, maxLevel);
        }
        return maxLevel;
    }
    #endregion

    #region LevelDataList
    /// <summary>
    /// A duplicate level is logged and skipped, so the first record for a level wins and the
    /// constructor does not throw.
    /// </summary>
    private void AddLevelData(LevelData data)
    {
        if (m_LevelDataDict.ContainsKey(data.Level))
            GL.Inst.DebugLogWarning("GuildBuildingData::AddLevelData(" + data.Level + ") key has already existed!");
        else
            m_LevelDataDict.Add(data.Level, data);
    }
    #endregion
    #region EffecteeData
    /// <summary>
    /// False when the effect type has no list at all, as well as when the list lacks the unit type.
    /// </summary>
    public bool HasEffecteeData(GuildBuffEffectType effectType, int unitType)
    {
        List<int> effecteeDict = null;
        m_EffecteeDict.TryGetValue(effectType, out effecteeDict);

        if (effecteeDict != null)
            return effecteeDict.Contains(unitType);

        return false;
    }

    /// <summary>
    /// Public, so entries can also be added after construction. The list is created on first sight
    /// of an effect type. Afterwards a repeated unit type is logged and skipped.
    /// </summary>
    public void AddEffecteeArmUnitData(JStruct.GuildCodeData.GuildBuildingData.EffectArmUnit effectArmUnit)
    {
        List<int> effecteeList = null;
        m_EffecteeDict.TryGetValue(effectArmUnit.EffectType, out effecteeList);
        if(effecteeList == null)
        {
            effecteeList = new List<int>();
            effecteeList.Add(effectArmUnit.EffecteeArmUnit);
        }
        else
        {
            if (effecteeList.Contains(effectArmUnit.EffecteeArmUnit))
                GL.Inst.DebugLogWarning("GuildBuildingData::AddEffecteeArmUnitData(" + effectArmUnit.EffectType + ") key - Unittype " + effectArmUnit.EffecteeArmUnit + " has already existed!");
            else
                effecteeList.Add(effectArmUnit.EffecteeArmUnit);
        }

        // For an existing type this writes back the same list reference already held; for a new
        // type it inserts the freshly created list.
        if (m_EffecteeDict.ContainsKey(effectArmUnit.EffectType))
            m_EffecteeDict[effectArmUnit.EffectType] = effecteeList;
        else
            m_EffecteeDict.Add(effectArmUnit.EffectType, effecteeList);
    }
    #endregion

    #region EffectDesc
    /// <summary>
    /// Looks up the description stored under primary flag 1.
    /// </summary>
    public string GetPrimaryEffectDesc(GuildBuffEffectType buffType)
    {
        return GetEffectDesc(buffType, true);
    }

    /// <summary>
    /// Looks up the description stored under primary flag 0.
    /// </summary>
    public string GetEffectDesc(GuildBuffEffectType buffType)
    {
        return GetEffectDesc(buffType, false);
    }

    /// <summary>
    /// If the effect type is missing, -1 is passed to the string manager. If the type exists but
    /// the requested flag does not, TryGetValue sets descFmID to 0 before the lookup.
    /// </summary>
    public string GetEffectDesc(GuildBuffEffectType guildBuffEffectType, bool isPrimary)
    {
        long descFmID = -1;
        Dictionary<int, long> descDict = null;

        m_EffectDesc.TryGetValue(guildBuffEffectType, out descDict);

        if (descDict != null)
            descDict.TryGetValue(isPrimary ? 1 : 0, out descFmID);

        return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(descFmID);
    }

    /// <summary>
    /// Creates the inner map the first time an effect type appears. A repeated (type, flag) pair is
    /// logged and skipped, so the first description ID wins.
    /// </summary>
    private void AddEffectDescData(GuildBuffEffectType buffType, int primary, long descFmID)
    {
        if(m_EffectDesc.ContainsKey(buffType))
        {
            Dictionary<int, long> effectDescDict = m_EffectDesc[buffType];

            if (effectDescDict.ContainsKey(primary))
                GL.Inst.DebugLogWarning("GuildBuildingData::AddEffectDescData(" + buffType + ") key has already existed!");
            else
                effectDescDict.Add(primary, descFmID);
        }
        else
        {
            Dictionary<int, long> effectDescDict = new Dictionary<int, long>();
            effectDescDict.Add(primary, descFmID);
            m_EffectDesc.Add(buffType, effectDescDict);
        }
    }
    #endregion

    /// <summary>
    /// Sorts ascending by, in turn: construction status, whether the next level can be built,
    /// current level, then building type. For example, a building under construction sorts before a
    /// completed one. With equal status, a buildable one comes first. With both buildable, level 2
    /// sorts before level 3. Without the player's guild data, only the type is compared.
    /// </summary>
    public int CompareTo(GuildBuildingData other)
    {
        GuildData guildData = DM.Inst.GuildData;
        GuildData.MyGuildData guildMyGuildData = guildData.MyGuild;
        if (guildMyGuildData != null)
        {
            GuildData.BuildingConstructData myData = guildMyGuildData.GetBuildingConstructData(m_BuildingType);
            GuildData.BuildingConstructData otherData = guildMyGuildData.GetBuildingConstructData(other.m_BuildingType);
            // A building with no construction record counts as Completed.
            GuildBuildingStatus myBuildingStatus = myData == null ? GuildBuildingStatus.Completed : myData.BuildingStatus;
            GuildBuildingStatus otherBuildingStatus = otherData == null ? GuildBuildingStatus.Completed : otherData.BuildingStatus;

            if (myBuildingStatus != otherBuildingStatus)
            {
                // Compares mapped ranks rather than raw enum values, so Building always precedes
                // Completed.
                return BuildingStatusOrder(myBuildingStatus).CompareTo(BuildingStatusOrder(otherBuildingStatus));
            }
            
            // Evaluated for both sides only when the statuses are equal.
            bool myCanBuilding = guildMyGuildData.CheckCanBuildNextLevel(this, false);
            bool otherCanBuilding = guildMyGuildData.CheckCanBuildNextLevel(other, false);
            if(myCanBuilding != otherCanBuilding)
            {
                return BuildableOrder(myCanBuilding).CompareTo(BuildableOrder(otherCanBuilding));
            }

            GuildData.BuildingLevelData myLevelData = guildMyGuildData.GetGuildBuildLevelData(m_BuildingType);
            GuildData.BuildingLevelData otherLevelData = guildMyGuildData.GetGuildBuildLevelData(other.m_BuildingType);
            // A building with no level record counts as level 0, so it sorts before any built
            // level.
            int myLevel = myLevelData == null ? 0 : myLevelData.BuildingLevel;
            int otherLevel = otherLevelData == null ? 0 : otherLevelData.BuildingLevel;
            if (myLevel != otherLevel)
            {
                return myLevel.CompareTo(otherLevel);
            }
        }

        // Ascending type order is the last tie-breaker; two entries of the same type compare
        // equal.
        return m_BuildingType.CompareTo(other.BuildingType);
    }

    /// <summary>
    /// Maps Building to 0 and Completed to 1. Any other status maps to 99, so it sorts after both.
    /// </summary>
    int BuildingStatusOrder(GuildBuildingStatus status)
    {
        int order = 0;
        switch (status)
        {
            case GuildBuildingStatus.Building:
                order = 0;
                break;
            case GuildBuildingStatus.Completed:
                order = 1;
                break;
            default:
                order = 99;
                break;
        }
        return order;
    }

    /// <summary>
    /// Buildable maps to 0, so buildable entries sort ahead of the rest.
    /// </summary>
    int BuildableOrder(bool buildable)
    {
        return buildable ? 0 : 1;
    }
    #region LevelData
    /// <summary>
    /// One level's requirements and effects, built from a level record; each inner list is keyed by
    /// type, and the first entry wins on a repeat.
    /// </summary>
    public class LevelData : IReqResource
    {
        #region Integer
        private int m_Level;
        private int m_ReqTime;
        private int m_ReqShrineCount;
        private int m_ReqContribution;
        #endregion

        #region Long
        private long m_ReqGold;
        private long m_ReqWater;
        private long m_ReqFire;
        private long m_ReqLight;
        private long m_ReqWind;
        private long m_ReqEarth;
        private long m_BuffInfoFmID;
        #endregion
        #region Dictionary
        private Dictionary<int, ReqBuildingData> m_ReqBuildingDict;
        /// <summary>
        /// Effect type to its non-primary effect for this level; read by GetEffectData and
        /// GetEffectList.
        /// </summary>
        private Dictionary<GuildBuffEffectType, EffectData> m_EfffectDict;
        /// <summary>
        /// Effect type to its primary effect for this level; read by GetPrimaryEffectData and
        /// GetPrimaryEffectList.
        /// </summary>
        private Dictionary<GuildBuffEffectType, PrimaryEffectData> m_PrimaryEffectDict;
        #endregion
        public LevelData(JStruct.GuildCodeData.GuildBuildingData.LevelData levelData)
        {
            m_Level = levelData.Level;

            m_ReqGold = levelData.ReqGold;
            m_ReqWater = levelData.ReqWater;
            m_ReqFire = levelData.ReqFire;
            m_ReqLight = levelData.ReqLight;
            m_ReqWind = levelData.ReqWind;
            m_ReqEarth = levelData.ReqEarth;

            m_ReqTime = levelData.ReqTime;
            m_ReqShrineCount = levelData.ReqShrineCount;
            m_ReqContribution = levelData.ReqContribution;

            m_BuffInfoFmID = levelData.BuffInfoFmID;

            m_ReqBuildingDict = new Dictionary<int, ReqBuildingData>();
            foreach (JStruct.GuildCodeData.GuildBuildingData.LevelData.ReqBuilding reqBuilding in levelData.ReqBuildingList)
            {
                AddReqBuildingData(new ReqBuildingData(reqBuilding));
            }

            m_EfffectDict = new Dictionary<GuildBuffEffectType, EffectData>();
            foreach (JStruct.GuildCodeData.GuildBuildingData.LevelData.Effect effect in levelData.EffectList)
            {
                AddEffectData(new EffectData(effect));
            }

            m_PrimaryEffectDict = new Dictionary<GuildBuffEffectType, PrimaryEffectData>();
            foreach (JStruct.GuildCodeData.GuildBuildingData.LevelData.PrimaryEffect effect in levelData.PrimaryEffectList)
            {
                AddPrimaryEffectData(new PrimaryEffectData(effect));
            }
        }

        #region Properties
        public int Level { get { return m_Level; } }

        public long ReqGold { get { return m_ReqGold; } }
        public long ReqWater { get { return m_ReqWater; } }
        public long ReqFire { get { return m_ReqFire; } }
        public long ReqLight { get { return m_ReqLight; } }
        public long ReqWind { get { return m_ReqWind; } }
        public long ReqEarth { get { return m_ReqEarth; } }

        public int ReqTime { get { return m_ReqTime; } }
        public int ReqShrineCount { get { return m_ReqShrineCount; } }
        public int ReqContribution { get { return m_ReqContribution; } }

        /// <summary>
        /// Write-only; BuffInfo resolves the stored ID to text each time it is read.
        /// </summary>
        public long BuffInfoFmID { set { m_BuffInfoFmID = value; } }
        public string BuffInfo { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_BuffInfoFmID); } }

        /// <summary>
        /// Prerequisite buildings keyed by building type, so each level holds at most one required
        /// level per type.
        /// </summary>
        public Dictionary<int, ReqBuildingData> ReqBuildingDict { get { return m_ReqBuildingDict; } }
        #endregion

        /// <summary>
        /// Returns a new list, so changes to it do not touch the stored map; the order follows
        /// dictionary enumeration.
        /// </summary>
        public List<PrimaryEffectData> GetPrimaryEffectList()
        {
            return new List<PrimaryEffectData>(m_PrimaryEffectDict.Values);
        }

        public List<EffectData> GetEffectList()
        {
            return new List<EffectData>(m_EfffectDict.Values);
        }

        #region effect
        /// <summary>
        /// Returns 0 when this level has no primary effect of the type. Otherwise it returns
        /// EffectValue, multiplied by shrineCnt when the shrine flag is set. Value 2.5 with the
        /// flag and shrineCnt 4 gives 10.0; without the flag it gives 2.5 whatever shrineCnt is.
        /// </summary>
        public double GetPrimaryEffectData(GuildBuffEffectType guildEffectType, int shrineCnt)
        {
            double result = 0;
            PrimaryEffectData data = null;
            m_PrimaryEffectDict.TryGetValue(guildEffectType, out data);
            if (data != null)
                result += data.EffectValue * (data.IsShrineCountFlag ? shrineCnt : 1);

            return result;
        }

        /// <summary>
        /// Same rule applied to the non-primary effects. A shrineCnt of 0 with the flag set gives 0
        /// even when the effect exists.
        /// </summary>
        public double GetEffectData(GuildBuffEffectType guildEffectType, int shrineCnt)
        {
            double result = 0;
            EffectData data = null;
            m_EfffectDict.TryGetValue(guildEffectType, out data);
            if (data != null)
                result += data.EffectValue * (data.IsShrineCountFlag ? shrineCnt : 1);

            return result;
        }

        #endregion

        #region ReqBuilding
        /// <summary>
        /// A repeated prerequisite type is logged and skipped; the first required level is kept.
        /// </summary>
        private void AddReqBuildingData(ReqBuildingData data)
        {
            if (m_ReqBuildingDict.ContainsKey(data.ReqBuildingType))
                GL.Inst.DebugLogWarning("GuildBuildingData::LevelData::AddReqBuildingData(" + data.ReqBuildingType + ") key has already existed!");
            else
                m_ReqBuildingDict.Add(data.ReqBuildingType, data);
        }
        #endregion

        /// <summary>
        /// A repeated effect type is logged and skipped, so the first value for a level wins.
        /// </summary>
        private void AddEffectData(EffectData data)
        {
            if (m_EfffectDict.ContainsKey(data.EffectType))
                GL.Inst.DebugLogWarning("GuildBuildingData::LevelData::AddEffectData(" + data.EffectType + ") key has already existed!");
            else
                m_EfffectDict.Add(data.EffectType, data);
        }

        /// <summary>
        /// Same first-wins rule for primary effects.
        /// </summary>
        private void AddPrimaryEffectData(PrimaryEffectData data)
        {
            if (m_PrimaryEffectDict.ContainsKey(data.EffectType))
                GL.Inst.DebugLogWarning("GuildBuildingData::LevelData::AddPrimaryEffectData(" + data.EffectType + ") key has already existed!");
            else
                m_PrimaryEffectDict.Add(data.EffectType, data);
        }
    }
    #endregion

    #region ReqBuildingData
    /// <summary>
    /// A prerequisite: another building type and the level it must reach.
    /// </summary>
    public class ReqBuildingData
    {
        #region Integer
        private int m_ReqBuildingType;
        private int m_ReqBuildingLevel;
        #endregion

        public ReqBuildingData(JStruct.GuildCodeData.GuildBuildingData.LevelData.ReqBuilding reqBuilding)
        {
            m_ReqBuildingType = reqBuilding.ReqBuildingType;
            m_ReqBuildingLevel = reqBuilding.ReqBuildingLevel;
        }

        public int ReqBuildingType { get { return m_ReqBuildingType; } }
        public int ReqBuildingLevel { get { return m_ReqBuildingLevel; } }
    }
    #endregion

    #region UsingData
    /// <summary>
    /// Resource amounts copied from the building's usage record, exposed through IReqResource.
    /// </summary>
    public class UsingData : IReqResource
    {
        #region Long
        private long m_ReqGold;
        private long m_ReqWater;
        private long m_ReqFire;
        private long m_ReqLight;
        private long m_ReqWind;
        private long m_ReqEarth;
        #endregion

        public UsingData(JStruct.GuildCodeData.GuildBuildingData.UsingData usingData)
        {
            m_ReqGold = usingData.ReqGold;
            m_ReqWater = usingData.ReqWater;
            m_ReqFire = usingData.ReqFire;
            m_ReqLight = usingData.ReqLight;
            m_ReqWind = usingData.ReqWind;
            m_ReqEarth = usingData.ReqEarth;
        }

        #region Properties
        public long ReqGold { get { return m_ReqGold; } }
        public long ReqWater { get { return m_ReqWater; } }
        public long ReqFire { get { return m_ReqFire; } }
        public long ReqLight { get { return m_ReqLight; } }
        public long ReqWind { get { return m_ReqWind; } }
        public long ReqEarth { get { return m_ReqEarth; } }
        #endregion
    }
    #endregion
    #region EffectData
    /// <summary>
    /// A non-primary effect value for one level, with its shrine scaling flag.
    /// </summary>
    public class EffectData : IEffect
    {
        private GuildBuffEffectType m_EffectType;
        private double m_EffectValue;
        private int m_ShrineCountFlag;
        public EffectData(JStruct.GuildCodeData.GuildBuildingData.LevelData.Effect effect)
        {
            m_EffectType = effect.EffectType;
            m_EffectValue = effect.EffectValue;
            m_ShrineCountFlag = effect.ShrineCountFlag;
        }

        public GuildBuffEffectType EffectType { get { return m_EffectType; } }
        public double EffectValue { get { return m_EffectValue; } }
        /// <summary>
        /// Only a stored value of exactly 1 reads as true; 0, 2 or any other value reads as false.
        /// </summary>
        public bool IsShrineCountFlag { get { return m_ShrineCountFlag == 1; } }
    }
    #endregion
    #region PrimaryEffectData
    /// <summary>
    /// A primary effect value for one level; its fields and flag rule match EffectData.
    /// </summary>
    public class PrimaryEffectData : IEffect
    {
        private GuildBuffEffectType m_EffectType;
        private double m_EffectValue;
        private int m_ShrineCountFlag;
        public PrimaryEffectData(JStruct.GuildCodeData.GuildBuildingData.LevelData.PrimaryEffect effect)
        {
            m_EffectType = effect.EffectType;
            m_EffectValue = effect.EffectValue;
            m_ShrineCountFlag = effect.ShrineCountFlag;
        }

        public GuildBuffEffectType EffectType { get { return m_EffectType; } }
        public double EffectValue { get { return m_EffectValue; } }
        /// <summary>
        /// As in EffectData, only a stored 1 enables scaling by shrine count.
        /// </summary>
        public bool IsShrineCountFlag { get { return m_ShrineCountFlag == 1; } }
    }

    #endregion

    /// <summary>
    /// Shared read-only shape of EffectData and PrimaryEffectData, so code can treat both kinds of
    /// effect alike.
    /// </summary>
    public interface IEffect
    {
        GuildBuffEffectType EffectType { get; }
        double EffectValue { get;  }
        bool IsShrineCountFlag { get; }
    }
    /// <summary>
    /// Implemented by LevelData and UsingData, so their six resource amounts can be read through
    /// one type.
    /// </summary>
    public interface IReqResource
    {
        long ReqGold { get; }
        long ReqWater { get; }
        long ReqFire { get; }
        long ReqLight { get; }
        long ReqWind { get; }
        long ReqEarth { get; }

    }
}

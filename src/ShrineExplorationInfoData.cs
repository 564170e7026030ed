/*
 * Tracks one shrine exploration: its ID, status, start, end and invite times, the leader's hired
 * ID, and the heroes taking part, kept in a dictionary keyed by hired ID. ExploreHeroData takes a
 * snapshot of a TerritoryHeroData along with the nickname from DM.Inst.UserInfoData, and its
 * setters keep HeroID and HeroUnitData in step. SetLeaderHeroData swaps the leader entry through
 * RemoveExploreHeroData and AddExploreHeroData. The list and count methods can leave the leader
 * out by comparing hired IDs. HellgateExploreLevel chooses the building level that the
 * ShrineExplorationData property looks up.
 */
using System.Collections.Generic;
using System;
using UnityEngine.Events;

public class ShrineExplorationInfoData
{
    #region Inner Classes
    public class ExploreHeroData
    {
        #region Member Variables
        long m_HiredID;
        int m_HeroID;
        int m_Level;
        string m_UserNickName;
        int m_AttackPoint;
        int m_ArmorPoint;
        int m_HitPoint;
        HeroUnitData m_HeroUnitData;
        #endregion

        public ExploreHeroData() { this.m_HeroUnitData = null; }

        public ExploreHeroData(TerritoryHeroData heroData)
        {
            this.m_HiredID = heroData.HiredID;
            // This goes through the HeroID setter rather than the field, so HeroUnitData is
            // fetched from DM.Inst right away. The nickname always comes from the current user
            // info, not from heroData.
            this.HeroID = heroData.ID;
            this.m_Level = heroData.Level;
            this.m_UserNickName = DM.Inst.UserInfoData.NickName;
            this.m_AttackPoint = heroData.AttackPoint;
            this.m_ArmorPoint = heroData.ArmorPoint;
            this.m_HitPoint = heroData.HitPoint;
        }

        #region Properties
        public long HiredID { get { return m_HiredID; } set { m_HiredID = value; } }

        public int HeroID
        {
            get { return m_HeroID; }
            set
            {
                m_HeroID = value;
                m_HeroUnitData = DM.Inst.GetHeroUnitData(m_HeroID);
            }
        }

        public HeroUnitData HeroUnitData
        {
            get { return m_HeroUnitData; }
            set
            {
                m_HeroUnitData = value;
                // This keeps the pair consistent from the other side: assigning null sets HeroID
                // to -1, and any other value sets HeroID to the unit's ID.
                m_HeroID = m_HeroUnitData == null ? -1 : m_HeroUnitData.ID;
            }
        }

        public int Level { get { return m_Level; } set { m_Level = value; } }
        public string UserNickName { get { return m_UserNickName; } set { m_UserNickName = value; } }
        public int AttackPoint { get { return m_AttackPoint; } set { m_AttackPoint = value; } }
        public int ArmorPoint { get { return m_ArmorPoint; } set { m_ArmorPoint = value; } }
        public int HitPoint { get { return m_HitPoint; } set { m_HitPoint = value; } }
        #endregion
    }
    #endregion

    #region Member Variables
    long m_ExplorationID;
    GLEnum.ExplorationStatus m_ExplorationStatus;
    DateTime m_StartTime;
    DateTime m_EndTime;
    DateTime m_InviteTime;
    long m_MasterHiredID;
    int m_HellgateBuildingLevel;
    Dictionary<long, ExploreHeroData> m_ExploreHeroDict;
    #endregion

    #region Constructors
    public ShrineExplorationInfoData()
    {
        m_ExploreHeroDict = new Dictionary<long, ExploreHeroData>();
    }
    #endregion

    #region Properties
    public long ExplorationID { get { return m_ExplorationID; } set { m_ExplorationID = value; } }
    public GLEnum.ExplorationStatus ExplorationStatus { get { return m_ExplorationStatus; } set { m_ExplorationStatus = value; } }
    public DateTime StartTime { get { return m_StartTime; } set { m_StartTime = value; } }
    public DateTime EndTime { get { return m_EndTime; } set { m_EndTime = value; } }
    public DateTime InviteTime { get { return m_InviteTime; } set { m_InviteTime = value; } }
    public long MasterHiredID { get { return m_MasterHiredID; } set { m_MasterHiredID = value; } }
    public int HellgateBuildingLevel {
        get { return m_HellgateBuildingLevel; }
        set { m_HellgateBuildingLevel = value; }
    }
    public int HellgateExploreLevel
    {
        get
        {
            int retValue = 0;
            // While the exploration is Ready and no hero has joined, leader included, the level is
            // the current territory's actual HellGate building level. Once a hero is added or the
            // status changes, the stored HellgateBuildingLevel is used instead.
            if (ExplorationStatus == GLEnum.ExplorationStatus.Ready && GetExploreHeroCount(true) == 0)
                retValue = DM.Inst.UserInfoData.CurrTerritoryData.GetActualBuildingLevel(GLEnum.BuildingType.HellGate);
            else
                retValue = HellgateBuildingLevel;
            return retValue;
        }
    }
    public ShrineExplorationData ShrineExplorationData
    {
        // This is looked up on each read through HellgateExploreLevel, so the result can change as
        // heroes join or the status moves on.
        get { return DM.Inst.GetShrineExplorationData(HellgateExploreLevel); }
    }
    #endregion

    #region Methods
    public List<ExploreHeroData> ExploreHeroList(bool includeLeader)
    {
        List<ExploreHeroData> retValue = new List<ExploreHeroData>();
        foreach (var keyValue in m_ExploreHeroDict)
        {
            // The leader is recognised only by a HiredID equal to m_MasterHiredID. Each call
            // returns a new list in dictionary enumeration order.
            if (!includeLeader && keyValue.Value.HiredID == m_MasterHiredID)
                continue;
            retValue.Add(keyValue.Value);
        }
        return retValue;
    }

    public void AddExploreHeroData(ExploreHeroData heroData)
    {
        // A duplicate HiredID only logs a warning. The entry already stored is kept and heroData
        // is dropped.
        if (m_ExploreHeroDict.ContainsKey(heroData.HiredID))
        {
            GL.Inst.DebugLogWarning("ShrineExplorationInfoData::AddExploreHeroData::" + heroData.HiredID + " key is already registered");
            return;
        }
        m_ExploreHeroDict.Add(heroData.HiredID, heroData);
    }

    public void RemoveExploreHeroData(long hiredID)
    {
        if (!m_ExploreHeroDict.ContainsKey(hiredID))
            return;
        m_ExploreHeroDict.Remove(hiredID);
    }

    public void SetLeaderHeroData(TerritoryHeroData heroData)
    {
        if (heroData == null)
            return;
        // The old leader is removed before the ID changes, so it does not stay in the team. If the
        // new hero's HiredID is already present as a member, the add below only warns, and that
        // existing entry becomes the leader.
        RemoveExploreHeroData(m_MasterHiredID);
        m_MasterHiredID = heroData.HiredID;
        AddExploreHeroData(new ExploreHeroData(heroData));
    }

    public HeroUnitData GetLeaderHeroData()
    {
        // -1 is treated as no leader. A HiredID missing from the dictionary also returns null, and
        // so does an entry whose HeroUnitData is null.
        if (m_MasterHiredID == -1L)
            return null;

        ExploreHeroData retValue = null;
        m_ExploreHeroDict.TryGetValue(m_MasterHiredID, out retValue);

        return retValue == null ? null : retValue.HeroUnitData;
    }

    public int GetExploreHeroCount(bool includeLeader)
    {
        return ExploreHeroList(includeLeader).Count;
    }
    #endregion
}

/*
 * Tracks a user's progress on one quest mission: which quest and mission, its progress state, its
 * timestamps, and per-condition counts and strings. MissionData looks up the mission definition
 * through the assigned QuestData on every access, and the timing properties chain from it.
 * ProgressValue comes from the time manager using the mission start time and required time,
 * RemainingSeconds comes from ProgressValue, and the state flags come from RemainingSeconds.
 * Instances sort themselves by quest type, then progress state, then newest OrderedID. They also
 * act as an equality comparer over quest, mission and progress state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UserQuestData : IComparable<UserQuestData>, IEqualityComparer<UserQuestData>
{
    private UserInfoData m_UserInfoData;
    private long m_OrderedID;
    private QuestData m_QuestData;
    private int m_MissionID;
    private GLEnum.QuestProgressType m_ProgressType;
    private System.DateTime m_QuestCreatedTime;
    private System.DateTime m_MissionStartTime;
    private System.DateTime m_MissionEndTime;

    /// <summary>
    /// Per-condition counters keyed by end condition ID; a missing ID reads as 0.
    /// </summary>
    private Dictionary<int, int> m_EndConditionCountDict;
    /// <summary>
    /// Per-condition strings keyed by end condition ID; a missing ID reads as an empty string.
    /// </summary>
    private Dictionary<int, string> m_EndConditionDataDict;

    public UserQuestData()
    {
        m_EndConditionCountDict = new Dictionary<int, int>();
        m_EndConditionDataDict = new Dictionary<int, string>();
    }

    public UserInfoData UserInfoData
    {
        get { return m_UserInfoData; }
        set { m_UserInfoData = value; }
    }

    public long OrderedID
    {
        get { return m_OrderedID; }
        set { m_OrderedID = value; }
    }

    public QuestData QuestData
    {
        get { return m_QuestData; }
        set { m_QuestData = value; }
    }

    public int MissionID
    {
        get { return m_MissionID; }
        set { m_MissionID = value; }
    }

    /// <summary>
    /// Null when no quest is assigned; otherwise whatever QuestData returns for MissionID.
    /// </summary>
    public QuestMissionData MissionData
    {
        get 
        {
            if (m_QuestData == null) return null;
            return m_QuestData.GetMissionData(m_MissionID);
        }
    }

    public GLEnum.QuestProgressType ProgressType
    {
        get { return m_ProgressType; }
        set { m_ProgressType = value; }
    }

    public System.DateTime QuestCreatedTime
    {
        get { return m_QuestCreatedTime; }
        set { m_QuestCreatedTime = value; }
    }

    public System.DateTime MissionStartTime
    {
        get { return m_MissionStartTime; }
        set { m_MissionStartTime = value; }
    }

    public System.DateTime MissionEndTime
    {
        get { return m_MissionEndTime; }
        set { m_MissionEndTime = value; }
    }

    public bool IsNew
    {
        get { return m_ProgressType == GLEnum.QuestProgressType.New; }
    }

    /// <summary>
    /// The Ordered and Reward states count only while the mission is still progressive, so a timed
    /// mission whose time has run out reports false for both.
    /// </summary>
    public bool IsOrdered
    {
        get { return m_ProgressType == GLEnum.QuestProgressType.Ordered && IsQuestProgressive; }
    }

    public bool IsAbandon
    {
        get { return m_ProgressType == GLEnum.QuestProgressType.Abandon; }
    }

    public bool IsReward
    {
        get { return m_ProgressType == GLEnum.QuestProgressType.Reward && IsQuestProgressive; }
    }

    public bool IsFinish
    {
        get { return m_ProgressType == GLEnum.QuestProgressType.Finish; }
    }

    /// <summary>
    /// Untimed missions (ReqTime 0 or less) are always progressive, and timed ones only while any
    /// second remains. This reads MissionData, so QuestData and MissionID must resolve to a
    /// mission.
    /// </summary>
    public bool IsQuestProgressive
    {
        get { return (MissionData.ReqTime <= 0 || RemainingSeconds > 0); }
    }

    /// <summary>
    /// True only for timed missions with time left; an untimed mission returns false here while
    /// IsQuestProgressive returns true.
    /// </summary>
    public bool IsTimeProgressive
    {
        get { return (MissionData.ReqTime > 0 && RemainingSeconds > 0); }
    }

    /// <summary>
    /// True when abandoned, or in any non-New state whose timed mission has expired. For example,
    /// an Ordered mission with ReqTime 300 and 0 seconds left is invalid, but a New one is not.
    /// </summary>
    public bool IsInvalid
    {
        get { return IsAbandon || ((!IsNew) && (!IsQuestProgressive)); }
    }

    /// <summary>
    /// The remaining fraction times the required time, rounded up: ReqTime 600 at progress 0.25
    /// gives 450, and progress 0.999 gives ceil(0.6) = 1.
    /// </summary>
    public long RemainingSeconds
    {
        get { return (long)System.Math.Ceiling((1 - ProgressValue) * MissionData.ReqTime); }
    }

    public float ProgressValue
    {
        get { return GL.Inst.TimeMgr.GetTimeProgressValue(m_MissionStartTime, MissionData.ReqTime); }
    }

    /// <summary>
    /// Clears the counts only; the condition strings stay.
    /// </summary>
    public void ClearConditionCount()
    {
        m_EndConditionCountDict.Clear();
    }

    /// <summary>
    /// The first count for an ID wins, and a later add with the same ID is logged and ignored, so
    /// call ClearConditionCount before reloading counts.
    /// </summary>
    public void AddConditionCount(int conditionID, int conditionCount)
    {
        if (m_EndConditionCountDict.ContainsKey(conditionID))
            GL.Inst.DebugLogWarning("UserQuestData::AddConditionCount(" + conditionID.ToString() + ") key has already existed!");
        else
            m_EndConditionCountDict.Add(conditionID, conditionCount);
    }

    public int GetConditionCount(int conditionID)
    {
        int conditionCount = 0;

        if (!m_EndConditionCountDict.TryGetValue(conditionID, out conditionCount))
            conditionCount = 0;

        return conditionCount;
    }

    /// <summary>
    /// As with counts, a duplicate ID is logged and the new string is dropped.
    /// </summary>
    public void AddConditionData(int conditionID, string conditiionString)
    {
        if (m_EndConditionDataDict.ContainsKey(conditionID))
            GL.Inst.DebugLogWarning("UserQuestData::AddConditionString(" + conditionID.ToString() + ") key has already existed!");
        else
            m_EndConditionDataDict.Add(conditionID, conditiionString);
    }

    public string GetConditionData(int conditionID)
    {
        string conditiionString = string.Empty;

        if (!m_EndConditionDataDict.TryGetValue(conditionID, out conditiionString))
            return string.Empty;

        return conditiionString;
    }

    /// <summary>
    /// Sorts ascending by quest type rank (Main 1, Premium 6, others 99), then by progress rank
    /// (Reward 1, New and Ordered 2, others 99), then by OrderedID descending, since the other
    /// item's ID is compared against this one. For example, a Main Reward quest comes before a Main
    /// Ordered quest, and of two Main Ordered quests, OrderedID 20 comes before 10. QuestData must
    /// be set on both items.
    /// </summary>
    public int CompareTo(UserQuestData other)
    {
        int selfQuestTypeOrder = QuestTypeOrder(m_QuestData.QuestType);
        int otherQuestTypeOrder = QuestTypeOrder(other.QuestData.QuestType);

        if (selfQuestTypeOrder != otherQuestTypeOrder)
            return selfQuestTypeOrder.CompareTo(otherQuestTypeOrder);

        int selfProgressTypeOrder = ProgressTypeOrder(m_ProgressType);
        int otherProgressTypeOrder = ProgressTypeOrder(other.ProgressType);

        if (selfProgressTypeOrder != otherProgressTypeOrder)
            return ProgressTypeOrder(m_ProgressType).CompareTo(ProgressTypeOrder(other.ProgressType));

        return other.OrderedID.CompareTo(m_OrderedID);
    }

    private int QuestTypeOrder(GLEnum.QuestType questType)
    {
        int questTypeOrder = 0;

        switch (questType)
        {
            case GLEnum.QuestType.Main: questTypeOrder = 1; break;
            case GLEnum.QuestType.Premium: questTypeOrder = 6; break;
            default: questTypeOrder = 99; break;
        }

        return questTypeOrder;
    }

    private int ProgressTypeOrder(GLEnum.QuestProgressType progressType)
    {
        int progressTypeOrder = 0;

        switch (progressType)
        {
            case GLEnum.QuestProgressType.Reward: progressTypeOrder = 1; break;
            case GLEnum.QuestProgressType.New:
            case GLEnum.QuestProgressType.Ordered: progressTypeOrder = 2; break;
            default: progressTypeOrder = 99; break;
        }

        return progressTypeOrder;
    }

    /// <summary>
    /// Hashes only the mission ID and progress state; Equals also compares quest data, so items
    /// that are equal still share a hash.
    /// </summary>
    public int GetHashCode(UserQuestData co)
    {
        if (co == null)
        {
            return 0;
        }
        return co.m_MissionID.GetHashCode() ^ co.m_ProgressType.GetHashCode();
    }

    /// <summary>
    /// The same reference, including both null, is equal, and exactly one null is not. Otherwise
    /// the quest data must be equal and the mission ID and progress state must both match.
    /// </summary>
    public bool Equals(UserQuestData x1, UserQuestData x2)
    {
        if (object.ReferenceEquals(x1, x2))
        {
            return true;
        }
        if (object.ReferenceEquals(x1, null) || object.ReferenceEquals(x2, null))
        {
            return false;
        }

        return x1.m_QuestData.Equals(x2.m_QuestData) && x1.m_MissionID == x2.m_MissionID && x1.m_ProgressType == x2.m_ProgressType;
    }
}

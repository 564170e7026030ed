/*
 * Holds one mission of a quest: its identifiers, required time, optional visual novel link, and
 * two keyed collections, one of end conditions and one of rewards. The data constructor copies the
 * scalar fields from the parsed mission record. It then passes each end condition and reward
 * through the same Add methods that callers use, so duplicate keys are warned about and dropped
 * there too. Lookups by key log a warning and return null on a miss, while the queries by type
 * scan the values and stay silent. Title and message text are resolved through the localized
 * string formatter on every read rather than stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestMissionData
{
    private int m_ID;
    private long m_TitleFmID;
    private long m_MessageFmID;
    private int m_ReqTime;
    private int m_VisualNovelID;

    /// <summary>
    /// End conditions keyed by their own ID; only the first condition added with a given ID is
    /// kept.
    /// </summary>
    private Dictionary<int, MissionEndCondition> m_EndConditionDict;
    /// <summary>
    /// Rewards keyed by reward type, so a mission holds at most one reward of each type; a second
    /// reward of the same type is rejected with a warning.
    /// </summary>
    private Dictionary<GLEnum.QuestRewardType, MissionRewardData> m_RewardDataDict;

    /// <summary>
    /// Only the dictionaries are created; every scalar field keeps its default value.
    /// </summary>
    public QuestMissionData()
    {
        m_EndConditionDict = new Dictionary<int, MissionEndCondition>();
        m_RewardDataDict = new Dictionary<GLEnum.QuestRewardType, MissionRewardData>();
    }

    public QuestMissionData(JStruct.QuestCodeData.QuestData.MissionData missionData)
    {
        m_EndConditionDict = new Dictionary<int, MissionEndCondition>();
        m_RewardDataDict = new Dictionary<GLEnum.QuestRewardType, MissionRewardData>();

        m_ID = missionData.MissionID;
        m_TitleFmID = missionData.MissionTitleFmID;
        m_MessageFmID = missionData.MissionMessageFmID;
        m_ReqTime = missionData.ReqTime;
        m_VisualNovelID = missionData.VisualNovelID;

        foreach (JStruct.QuestCodeData.QuestData.MissionData.EndCondition data in missionData.EndConditionList)
            AddEndCoditionData(new MissionEndCondition(data));

        foreach (JStruct.QuestCodeData.QuestData.MissionData.MissionReward data in missionData.MissionRewardList)
            AddRewardData(new MissionRewardData(data));
    }

    public int ID => m_ID;
    public long TitleFmID => m_TitleFmID;
    public string Title => GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TitleFmID);
    public long MessageFmID => m_MessageFmID;
    public string Message => GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_MessageFmID);
    public int ReqTime => m_ReqTime;
    public int VisualNovelID => m_VisualNovelID;
    /// <summary>
    /// A value of -1 or lower means no visual novel; 0 and above count as linked, so 0 gives true.
    /// </summary>
    public bool HasVisualNovel => m_VisualNovelID > -1;

    public void AddEndCoditionData(MissionEndCondition data)
    {
        if (m_EndConditionDict.ContainsKey(data.ID))
            GL.Inst.DebugLogWarning("QuestMissionData::AddEndCoditionData(" + data.ID.ToString() + ") key has already existed!");
        else
            m_EndConditionDict.Add(data.ID, data);
    }

    /// <summary>
    /// Returns null and logs a warning when the ID is absent, so callers must check for null.
    /// </summary>
    public MissionEndCondition GetEndCoditionData(int id)
    {
        MissionEndCondition questEndCondition = null;

        if (!m_EndConditionDict.TryGetValue(id, out questEndCondition))
            GL.Inst.DebugLogWarning("QuestMissionData::GetEndCoditionData(" + id.ToString() + "): key has not found!");

        return questEndCondition;
    }

    /// <summary>
    /// Returns the first condition of the given end type in dictionary enumeration order, or null
    /// with no warning. If several conditions share a type, this code does not fix which one is
    /// returned.
    /// </summary>
    public MissionEndCondition GetEndConditionData(GLEnum.QuestEndType endType)
    {
        MissionEndCondition targetCondition = null;

        foreach (MissionEndCondition condition in m_EndConditionDict.Values)
        {
            if (condition.EndType == endType)
            {
                targetCondition = condition;
                break;
            }
        }

        return targetCondition;
    }

    /// <summary>
    /// Returns a new list, so callers can change it without touching the mission's dictionary.
    /// </summary>
    public List<MissionEndCondition> GetEndCoditionDataList()
    {
        return new List<MissionEndCondition>(m_EndConditionDict.Values);
    }

    public void AddRewardData(MissionRewardData data)
    {
        if (m_RewardDataDict.ContainsKey(data.RewardType))
            GL.Inst.DebugLogWarning("QuestMissionData::AddRewardData(" + data.RewardType.ToString() + ") key has already existed!");
        else
            m_RewardDataDict.Add(data.RewardType, data);
    }

    public MissionRewardData GetRewardData(GLEnum.QuestRewardType rewardType)
    {
        MissionRewardData questReward = null;

        if (!m_RewardDataDict.TryGetValue(rewardType, out questReward))
            GL.Inst.DebugLogWarning("QuestMissionData::GetRewardData(" + rewardType.ToString() + "): key has not found!");

        return questReward;
    }

    /// <summary>
    /// The order comes from the reward type's own comparison, not from insertion order.
    /// </summary>
    public List<MissionRewardData> GetRewardDataList()
    {
        List<MissionRewardData> rewardList = new List<MissionRewardData>(m_RewardDataDict.Values);
        rewardList.Sort();

        return rewardList;
    }

    /// <summary>
    /// Holds the same rewards as GetRewardDataList, but typed as the common base and sorted by the
    /// base type's comparison.
    /// </summary>
    public List<CommonRewardBase> GetCommonRewardDataList()
    {
        List<CommonRewardBase> _rewardList = new List<CommonRewardBase>();
        Dictionary<GLEnum.QuestRewardType, MissionRewardData>.ValueCollection _rewardValue = m_RewardDataDict.Values;

        foreach (MissionRewardData dt in _rewardValue)
            _rewardList.Add(dt);

        _rewardList.Sort();
        return _rewardList;
    }

    public bool HasHeroReward()
    {
        // True if either hero-card reward type is present.
        return HasRewardData(GLEnum.QuestRewardType.TakeHeroCard) || HasRewardData(GLEnum.QuestRewardType.ExchangeHeroCard);
    }

    /// <summary>
    /// A negative count on a Diamond or GuildDiamond reward is treated as a cost: a count of -50
    /// returns true and 50 returns false. Other reward types are ignored.
    /// </summary>
    public bool HasConsumeDiamonReward()
    {
        bool bConsume = false;

        foreach (MissionRewardData rewardData in m_RewardDataDict.Values)
        {
            if (rewardData.RewardType == GLEnum.QuestRewardType.Diamond || rewardData.RewardType == GLEnum.QuestRewardType.GuildDiamond)
            {
                if (0 > rewardData.RewardCount)
                {
                    bConsume = true;
                    break;
                }
            }
        }

        return bConsume;
    }

    /// <summary>
    /// Scans the values rather than looking up the key; since the dictionary is keyed by reward
    /// type, the result matches a key lookup.
    /// </summary>
    public bool HasRewardData(GLEnum.QuestRewardType rewardType)
    {
        bool bHasRewardData = false;

        foreach (MissionRewardData rewardData in m_RewardDataDict.Values)
        {
            if (rewardData.RewardType == rewardType)
            {
                bHasRewardData = true;
                break;
            }
        }

        return bHasRewardData;
    }

    /// <summary>
    /// Uses a linear scan because conditions are keyed by ID, not by end type.
    /// </summary>
    public bool HasEndCondition(GLEnum.QuestEndType endType)
    {
        bool bHasEndCondition = false;

        foreach (MissionEndCondition condition in m_EndConditionDict.Values)
        {
            if (condition.EndType == endType)
            {
                bHasEndCondition = true;
                break;
            }
        }

        return bHasEndCondition;
    }
}

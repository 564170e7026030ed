/*
 * Holds one guild member's sub-quest: the quest, the mission being run, its progress state, its
 * timing and per-condition counts and strings. The state flags combine the progress type with a
 * time check: RemainingSeconds is derived from the time manager's progress for MissionStartTime
 * over the mission's ReqTime, and IsOrdered, IsReward and IsInvalid build on it. CompareTo gives
 * the order used when lists of entries are sorted, and the comparer members treat entries as equal
 * on quest, mission and progress type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GuildSubQuestData : IComparable<GuildSubQuestData>, IEqualityComparer<GuildSubQuestData>
{
    //------------------------------------------------------------------------------
    // variable
    //------------------------------------------------------------------------------
    protected UserInfoData m_UserInfoData;                                  // 소유자 정보
    protected long m_OrderedID;		                                        // 의뢰 ID
    protected QuestData m_QuestData;		                                // 퀘스트 데이터
    /// <summary>
    /// Key into QuestData's missions; MissionData and every timing property reach the mission
    /// through it.
    /// </summary>
    protected int m_MissionID = 0;		                                    // 수행중인 미션 ID
    protected GLEnum.GuildQuestProgressType m_ProgressType;		        // 진행 상태
    protected DateTime m_QuestCreatedTime;		                            // 퀘스트 등록 시간
    protected DateTime m_MissionStartTime;		                            // 수행 미션 시작 시간 
    protected DateTime m_MissionEndTime;		                            // 수행 미션 끝나는 시간
    protected Dictionary<int, int> m_EndConditionCountDict;	                // 미션 종료 조건 카운트 리스트
    protected Dictionary<int, string> m_EndConditionDataDict;	            // 미션 종료 조건 데이터 리스트
    
    //------------------------------------------------------------------------------
    // property
    //------------------------------------------------------------------------------
    public UserInfoData UserInfoData { get { return m_UserInfoData; } set { m_UserInfoData = value; } }
    public long OrderedID { get { return m_OrderedID; } set { m_OrderedID = value; } }
	public QuestData QuestData { get { return m_QuestData; } set { m_QuestData = value; } }
    public int MissionID { get { return m_MissionID; } set { m_MissionID = value; } }
    public QuestMissionData MissionData
    {
        get
        {
            // Null when no quest is set; a MissionID missing from the quest also yields null,
            // after GetMissionData logs a warning.
            if (m_QuestData == null)
                return null;
            else
                return m_QuestData.GetMissionData(m_MissionID);
        }
    }
    public GLEnum.GuildQuestProgressType ProgressType { get { return m_ProgressType; } set { m_ProgressType = value; } }
    public DateTime QuestCreatedTime { get { return m_QuestCreatedTime; } set { m_QuestCreatedTime = value; } }
    public DateTime MissionStartTime { get { return m_MissionStartTime; } set { m_MissionStartTime = value; } }
    public DateTime MissionEndTime { get { return m_MissionEndTime; } set { m_MissionEndTime = value; } }


    public bool IsNew { get { return m_ProgressType == GLEnum.GuildQuestProgressType.New; } }
    public bool IsOrdered
    {
        get
        {
            // 의뢰 중인 상태인지 확인 => 조건 미션의 경우 현재 진행중일때는 시간이 설정되어 있지 않기 때문에 추가한다.
            if (m_ProgressType != GLEnum.GuildQuestProgressType.Ordered)
                return false;

            // Ordered alone isn't enough: a timed mission whose time has run out no longer counts
            // as ordered, while a mission with no required time always does.
            return IsQuestProgressive;
        }
    }
    public bool IsReward
    {
        get
        {
            // Reward follows the same time rule as IsOrdered.
            if (m_ProgressType != GLEnum.GuildQuestProgressType.Reward)
                return false;

            return IsQuestProgressive;
        }
    }
    public bool IsFinish { get { return m_ProgressType == GLEnum.GuildQuestProgressType.Finish; } }
    public bool IsEnd { get { return m_ProgressType == GLEnum.GuildQuestProgressType.EndMission; } }
    // 진행여부.
    public bool IsQuestProgressive { get { return MissionData.ReqTime <= 0 || RemainingSeconds > 0; } }
    public bool IsTimeProgressive { get { return MissionData.ReqTime > 0 && RemainingSeconds > 0; } }
    // 퀘스트 유효여부(메일함 퀘스트 사라짐 처리 상태판별용)
    public bool IsInvalid { get { return !IsNew && !IsQuestProgressive; } }
    // 남은 시간
    public long RemainingSeconds
    {
        get
        {
            // Rounded up from the unfinished share of ReqTime: with ReqTime 600 and a progress
            // value of 0.25, (1 - 0.25) * 600 = 450 seconds; a value of 0.999 gives 0.6, which
            // rounds up to 1.
            return (long)Math.Ceiling(((1f - ProgressValue) * MissionData.ReqTime));
        }
    }
    // 진행 비율
    public float ProgressValue { get { return GL.Inst.TimeMgr.GetTimeProgressValue(m_MissionStartTime, MissionData.ReqTime); } }
   

    //------------------------------------------------------------------------------
    // constructor
    //------------------------------------------------------------------------------
    public GuildSubQuestData() 
	{
		m_EndConditionCountDict = new Dictionary<int, int>();
		m_EndConditionDataDict = new Dictionary<int, string>();
	}
    
    //------------------------------------------------------------------------------
    // public method
    //------------------------------------------------------------------------------
    #region 종료조건카운트
    public void ClearConditionCount()
    {
        m_EndConditionCountDict.Clear();
    }

    public void AddConditionCount(int conditionID, int conditionCount)
    {
        if (m_EndConditionCountDict.ContainsKey(conditionID) == true)
        {
            GL.Inst.DebugLogWarning("UserQuestData::AddConditionCount(" + conditionID.ToString() + ") key has already existed!");
            return;
        }

        m_EndConditionCountDict.Add(conditionID, conditionCount);
    }

    public int GetConditionCount(int conditionID)
    {
        // Missing condition IDs read as 0, with no warning.
        int count = 0;
        if (m_EndConditionCountDict.TryGetValue(conditionID, out count) != true)
        {
            count = 0;
        }

        return count;
    }
    #endregion //종료조건카운트

    #region 종료조건데이터
    public void ClearConditionData()
    {
        m_EndConditionDataDict.Clear();
    }

    public void AddConditionData(int conditionID, string conditiionString)
    {
        // On a duplicate condition ID the first value is kept and a warning logged; condition
        // counts follow the same rule.
        if (m_EndConditionDataDict.ContainsKey(conditionID) == true)
        {
            GL.Inst.DebugLogWarning("UserQuestData::AddConditionString(" + conditionID.ToString() + ") key has already existed!");
            return;
        }

        m_EndConditionDataDict.Add(conditionID, conditiionString);
    }

    public string GetConditionData(int conditionID)
    {
        string conditionString = string.Empty;
        if (m_EndConditionDataDict.TryGetValue(conditionID, out conditionString) != true)
        {
            // Missing condition IDs read as an empty string.
            return string.Empty;
        }

        return conditionString;
    }
    #endregion //종료조건데이터


    //------------------------------------------------------------------------------
    // IComparable
    //------------------------------------------------------------------------------
    public int CompareTo(GuildSubQuestData other)
    {      
        // The progress and quest-type rank decides only when either field differs; otherwise
        // entries are ordered by OrderedID, lowest first.
        if (this.m_ProgressType != other.ProgressType ||
            this.m_QuestData.QuestType != other.QuestData.QuestType)
        {
            // Ranks are compared ascending, so lower ranks sort first; both entries need QuestData
            // set.
            return QuestProgressTypeOrder(this.m_QuestData.QuestType, m_ProgressType).CompareTo(QuestProgressTypeOrder(other.QuestData.QuestType, other.ProgressType));
        }

        return m_OrderedID.CompareTo(other.OrderedID);
    }

    private int QuestProgressTypeOrder(GLEnum.QuestType questType, GLEnum.GuildQuestProgressType progressType)
    {
        // Entries without a quest type use the bare progress rank (1 to 5, or 99), so they sort
        // ahead of typed entries, whose rank starts at 110: None in Ordered (3) comes before Main
        // in Reward (1*100 + 1*10 = 110).
        if (questType == GLEnum.QuestType.None)
            return ProgressTypeOrder(progressType);

        // For listed quest types progress dominates: Reward/Daily gives 100 + 20 = 120 and
        // New/Main 200 + 10 = 210, so Reward comes first. An unlisted type adds 990, which
        // outweighs progress: Reward with an unlisted type (1090) follows New/Main (210).
        return ProgressTypeOrder(progressType) * 100 + QuestTypeOrder(questType)*10;
    }

    private int QuestTypeOrder(GLEnum.QuestType questType)
    {
        int order = 0;
        switch (questType)
        {
            case GLEnum.QuestType.Main: order = 1; break;
            case GLEnum.QuestType.Daily: order = 2; break;
            case GLEnum.QuestType.CondSocial: order = 3; break;
            case GLEnum.QuestType.CondNormal: order = 4; break;
            case GLEnum.QuestType.CondCheck: order = 5; break;
            case GLEnum.QuestType.Premium: order = 6; break;
            // Every unlisted quest type gets 99, so two different unlisted types compare as equal
            // when their progress matches.
            default: order = 99; break;
        }
        return order;
    }

    private int ProgressTypeOrder(GLEnum.GuildQuestProgressType progressType)
    {
        int order = 0;
        switch (progressType)
        {
            // Reward is ranked first and EndMission last among the listed states; any other state
            // gets 99.
            case GLEnum.GuildQuestProgressType.Reward: order = 1; break;
            case GLEnum.GuildQuestProgressType.New: order = 2; break;
            case GLEnum.GuildQuestProgressType.Ordered: order = 3; break;
            case GLEnum.GuildQuestProgressType.Finish: order = 4; break;
            case GLEnum.GuildQuestProgressType.EndMission: order = 5; break;
            default: order = 99; break;
        }
        return order;
    }

    //------------------------------------------------------------------------------
    // IEquatable
    //------------------------------------------------------------------------------
    #region IEqualityComparer<GuildSubQuestData> Members

    public int GetHashCode(GuildSubQuestData co)
    {
        if (co == null)
        {
            return 0;
        }

        // Entries that Equals treats as equal share mission and progress type, so they hash alike.
        return co.m_MissionID.GetHashCode() ^ co.m_ProgressType.GetHashCode();
    }

    public bool Equals(GuildSubQuestData x1, GuildSubQuestData x2)
    {
        if (Object.ReferenceEquals(x1, x2))
        {
            return true;
        }

        if (Object.ReferenceEquals(x1, null) || Object.ReferenceEquals(x2, null))
        {
            return false;
        }

        // Needs x1's QuestData set, since its Equals is called on it.
        return (x1.m_QuestData.Equals(x2.m_QuestData))
            && (x1.m_MissionID == x2.m_MissionID)
            && (x1.m_ProgressType == x2.m_ProgressType);
    }
    #endregion
}

/*
 * Describes one quest from the quest code table: its type, target, text format IDs, profile sprite
 * and its missions keyed by mission ID. The table constructor copies the header fields and wraps
 * each mission entry through AddMissionData; the parameterless constructor leaves an empty mission
 * set. Title and Description are looked up through the local string manager on every read, and two
 * quests count as equal when their IDs match.
 */
using System.Collections.Generic;

public class QuestData : IEqualityComparer<QuestData>
{
	#region variable	
	protected int m_ID;	 
	protected GLEnum.QuestType m_QuestType;			
	protected GLEnum.DailyQuestType m_DailyQuestType;
	protected GLEnum.QuestTargetType m_QuestTarget;
	protected long m_TitleFmID;	
	protected long m_DescriptionFmID;	
	protected string m_ProfileSprite;
	protected Dictionary<int, QuestMissionData> m_MissionDataDict;
	#endregion //variable

	#region property
	public int ID { get { return m_ID; } }
	public GLEnum.QuestType QuestType { get { return m_QuestType; } }
	public GLEnum.DailyQuestType DailyQuestType { get { return m_DailyQuestType; } }
	public GLEnum.QuestTargetType QuestTarget { get { return m_QuestTarget; } }
	public long TitleFmID { get { return m_TitleFmID; } }
	/// <summary>
	/// Resolved through the format table each time it is read, never cached.
	/// </summary>
	public string Title { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TitleFmID); } }
	public long DescriptionFmID { get { return m_DescriptionFmID; } }  
	public string Description { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); } }
	public string ProfileSprite { get { return m_ProfileSprite; } }
	#endregion //property

	#region method	
	// 생성자
    public QuestData()
    {
        m_MissionDataDict = new Dictionary<int,QuestMissionData>();
    }

    public QuestData(JStruct.QuestCodeData.QuestData questData)
	{
        m_MissionDataDict = new Dictionary<int, QuestMissionData>();
		m_ID = questData.QuestID;
		m_QuestType = questData.QuestType;
		m_DailyQuestType = questData.DailyQuestType;
		m_QuestTarget = questData.QuestTarget;
		m_TitleFmID = questData.QuestTitleFmID;
		m_DescriptionFmID = questData.DescriptionFmID;
		m_ProfileSprite = questData.ProfileSpriteName;

        // 미션 데이터 추가
        foreach (JStruct.QuestCodeData.QuestData.MissionData missionData in questData.MissionDataList)
        {
            // Goes through AddMissionData, so a mission ID repeated in the table keeps its first
            // entry and logs a warning.
            AddMissionData(new QuestMissionData(missionData));
        }
    }

    
    #region 데이터
	public void AddMissionData(QuestMissionData data)
	{
		if (m_MissionDataDict.ContainsKey(data.ID) == true)
		{
			GL.Inst.DebugLogWarning("QuestData::AddMissionData(" + data.ID.ToString() + ") key has already existed!");
			return;
		}

		m_MissionDataDict.Add(data.ID, data);
	}

	public QuestMissionData GetMissionData(int id)
	{
		QuestMissionData missionData = null;
		if (m_MissionDataDict.TryGetValue(id, out missionData) != true)
		{
			// A missing mission still returns null after the warning;
			// GuildSubQuestData.MissionData passes that null on to its callers.
			GL.Inst.DebugLogWarning("QuestData::GetMissionData(" + id.ToString() + "): key has not found!");
		}

		return missionData;
	}
	#endregion //데이터
    #endregion //method


    #region IEqualityComparer<QuestData> Members

    public int GetHashCode(QuestData co)
    {
        if (co == null)
        {
            return 0;
        }

        // Hash uses only the ID, matching Equals below.
        return co.m_ID.GetHashCode();
    }

    public bool Equals(QuestData x1, QuestData x2)
    {
        if (object.ReferenceEquals(x1, x2))
        {
            return true;
        }

        if (object.ReferenceEquals(x1, null) || object.ReferenceEquals(x2, null))
        {
            return false;
        }

        // Only the ID is compared; type, texts and missions are ignored.
        return x1.m_ID == x2.m_ID;
    }
    #endregion
}

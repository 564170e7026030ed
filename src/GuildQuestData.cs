/*
 * Groups the sub-quest entries of one guild quest, keyed by mission ID, and hands them out sorted,
 * by mission ID, by ordered ID, or as the entry with the smallest mission ID. Apart from the
 * public setters, QuestData and GuildTopQuestData are filled by AddSubQuestData from the first
 * entry it accepts while they are still null; ClearSubQuestData empties the dictionary but leaves
 * both as they are. SubQuestDataList sorts through GuildSubQuestData.CompareTo, so every stored
 * entry needs its QuestData set before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class GuildQuestData
{
    //------------------------------------------------------------------------------
    // variable
    //------------------------------------------------------------------------------
    protected QuestData m_QuestData;
    /// <summary>
    /// First sub-quest accepted by AddSubQuestData; not necessarily the one with the lowest mission
    /// ID, which GetTopSubQuestData returns.
    /// </summary>
    protected GuildSubQuestData m_GuildQuestData;
    protected Dictionary<int, GuildSubQuestData> m_SubQuestDataDict;

    //------------------------------------------------------------------------------
    // property
    //------------------------------------------------------------------------------
    public QuestData QuestData { get { return m_QuestData; } set { m_QuestData = value; } }
    public GuildSubQuestData GuildTopQuestData { get { return m_GuildQuestData; } set { m_GuildQuestData = value; } }
    public int SubQuestCount { get { return m_SubQuestDataDict.Keys.Count; } }

    //------------------------------------------------------------------------------
    // constructor
    //------------------------------------------------------------------------------
    public GuildQuestData()
    {
        m_QuestData = null;
        m_SubQuestDataDict = new Dictionary<int, GuildSubQuestData>();
    }
    
    
    //------------------------------------------------------------------------------
    // public method
    //------------------------------------------------------------------------------
    public void AddSubQuestData(GuildSubQuestData questData)
    {
        // A second entry with the same MissionID is dropped with a warning, so the first one added
        // wins.
        if( m_SubQuestDataDict.ContainsKey(questData.MissionID) == false)
        {
            m_SubQuestDataDict.Add(questData.MissionID, questData);
            if (m_QuestData == null)
            {
                m_QuestData = questData.QuestData;
            }

            if( m_GuildQuestData == null)
                m_GuildQuestData = questData;
        }
        else
        {
            GL.Inst.DebugLogWarning("GuildQuestData::AddSubQuestData : QuestID:" + questData.QuestData.ID + " Mission ID:" + questData.MissionID+" is already Added.");
        }
    }

    public void ClearSubQuestData()
    {
        m_SubQuestDataDict.Clear();
    }

    public List<GuildSubQuestData> SubQuestDataList()
    {
        List<GuildSubQuestData> subQuestDataList = new List<GuildSubQuestData>(m_SubQuestDataDict.Values);
        subQuestDataList.Sort();
        return subQuestDataList;
    }

    public GuildSubQuestData GetSubQuestData(int missionID)
    {
        GuildSubQuestData subQuestData = null;
        m_SubQuestDataDict.TryGetValue(missionID, out subQuestData);
        return subQuestData;
    }

    public GuildSubQuestData GetSubQuestDataByOrderedID(long orderedID)
    {
        // Linear scan; if several entries share an OrderedID, whichever the dictionary enumerates
        // first is returned, and null when none match.
        foreach( var iter in m_SubQuestDataDict.Values)
        {
            if (iter.OrderedID == orderedID)
                return iter;
        }

        return null;
    }

    public GuildSubQuestData GetTopSubQuestData()
    {
        if(m_SubQuestDataDict == null || m_SubQuestDataDict.Keys.Count == 0)
        {
            return null;
        }

        // Smallest key wins: with missions 30, 10 and 20 stored, the entry for mission 10 is
        // returned.
        return m_SubQuestDataDict[m_SubQuestDataDict.Keys.Min()];
    }

}

/*
 * Keeps the loaded visual novel tables, categories, novels, characters, NPCs and map colours, each
 * keyed by ID, plus the scene log of the novel being played and the state for playing and
 * replaying novels. Each Add method keeps the first entry for a key and logs a warning on a
 * duplicate; each Get method logs a warning and returns the type's default when the key is absent.
 * Category membership is a bit mask in each novel's Category value; CreatCategoryVNNoData turns it
 * into a per-novel list of category IDs, which IsCategoryNoData and the replay list builders read,
 * so it must run after categories and novels are added.
 */
using System;
using System.Collections.Generic;

public class VisualNovelDataMgr
{
	private Dictionary<int, VisualNovelCategoryData> m_VNCategoryDataDict;
	private Dictionary<int, VisualNovelData> m_VNDataDict;
	private Dictionary<int, VisualNovelCharData> m_VNCharDataDict;
	private Dictionary<int, VisualNovelNPCData> m_VNNPCDataDict;
	private Dictionary<int, string> m_VNMapTypeDict;
	private Dictionary<int, VisualNovelLogData> m_CurrVNLogDataDict;
	/// <summary>
	/// Novel ID to the IDs of the categories whose bit is set in that novel's Category; filled only
	/// by CreatCategoryVNNoData.
	/// </summary>
	private Dictionary<int, List<int>> m_CategoryVNNoDataDict;

	private int m_CurrVisualNovelID;
	private UserQuestData m_CurrUserQuestData;
	private GLEnum.SceneType m_NextSceneType;

    /// <summary>
    /// Novel IDs in replay order, or null when no replay is set; m_ReplayQuestDataNo is the index
    /// of the current one.
    /// </summary>
    private int[] m_ReplayVNIDList;
    private int m_ReplayQuestDataNo;

    public VisualNovelDataMgr()
	{
		m_VNCategoryDataDict = new Dictionary<int, VisualNovelCategoryData>();
		m_VNDataDict = new Dictionary<int, VisualNovelData>();
		m_VNCharDataDict = new Dictionary<int, VisualNovelCharData>();
		m_VNNPCDataDict = new Dictionary<int, VisualNovelNPCData>();
		m_VNMapTypeDict = new Dictionary<int, string>();
		m_CurrVNLogDataDict = new Dictionary<int, VisualNovelLogData>();
		m_CategoryVNNoDataDict = new Dictionary<int, List<int>>();
        m_ReplayVNIDList = null;
        m_ReplayQuestDataNo = 0;
    }

	public int CurrVisualNovelID
	{
		get { return m_CurrVisualNovelID; }
	}
	public VisualNovelData CurrVisualNovelData
	{
		get { return GetVisualNovelData(m_CurrVisualNovelID); }
	}
	public UserQuestData CurrUserQuestData
	{
		get { return m_CurrUserQuestData; }
	}
	public GLEnum.SceneType NextSceneType
	{
		get { return m_NextSceneType; }
	}

	/// <summary>
	/// Empties the six data tables only; the category index, the current novel and quest, the next
	/// scene type and the replay state keep their values.
	/// </summary>
	public void Clear()
	{
		m_VNCategoryDataDict.Clear();
		m_VNDataDict.Clear();
		m_VNCharDataDict.Clear();
		m_VNNPCDataDict.Clear();
		m_VNMapTypeDict.Clear();
		m_CurrVNLogDataDict.Clear();
	}

	/// <summary>
	/// Does not touch the replay state, so a replay set earlier still answers IsNextReplayQuest.
	/// </summary>
	public void SetCurrVisualNovel(int visualNoveID, UserQuestData questData, GLEnum.SceneType nextSceneType)
	{
		m_CurrVisualNovelID = visualNoveID;
		m_CurrUserQuestData = questData;
		m_NextSceneType = nextSceneType;
	}

    public void ClearReplayData()
    {
        m_ReplayVNIDList = null;
        m_ReplayQuestDataNo = 0;
    }

    /// <summary>
    /// Copies the ID list to an array and sets the index to the first position holding
    /// visualNoveID. Example: list 7, 9, 12 with ID 9 gives index 1, so IsNextReplayQuest is true,
    /// GetNextReplayQuest returns 12 and SetNextReplayQuest moves to 12; after that
    /// IsNextReplayQuest is false and GetNextReplayQuest returns 0. The current quest data is left
    /// as it was.
    /// </summary>
    public void SetReplayVisualNovel(int visualNoveID, List<int> visualNovelIDList, GLEnum.SceneType nextSceneType)
    {
        m_ReplayVNIDList = visualNovelIDList.ToArray();
        for (int i = 0; i < m_ReplayVNIDList.Length; ++i)
        {
            if (visualNovelIDList[i] == visualNoveID)
            {
                m_ReplayQuestDataNo = i;
                break;
            }
        }
        m_CurrVisualNovelID = visualNoveID;
        m_NextSceneType = nextSceneType;
    }

    public bool IsNextReplayQuest()
    {
        if (m_ReplayVNIDList == null)
        {
            return false;
        }
        return m_ReplayVNIDList.Length > (m_ReplayQuestDataNo + 1);
    }

    public int GetNextReplayQuest()
    {
        if (m_ReplayVNIDList.Length > (m_ReplayQuestDataNo + 1))
        {
            return m_ReplayVNIDList[m_ReplayQuestDataNo + 1];
        }
        return 0;
    }

    /// <summary>
    /// At the last entry the index and the current novel stay unchanged.
    /// </summary>
    public void SetNextReplayQuest()
    {
        if (m_ReplayVNIDList.Length > (m_ReplayQuestDataNo + 1))
        {
            m_CurrVisualNovelID = m_ReplayVNIDList[(++m_ReplayQuestDataNo)];
        }
    }

    #region [ Category Data ]
    public void AddCategoryData(VisualNovelCategoryData data)
	{
		if (m_VNCategoryDataDict.ContainsKey(data.CategoryID))
		{
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::AddCategoryData(" + data.CategoryID.ToString() + ") key has already existed!");
		}
		else
		{
			m_VNCategoryDataDict.Add(data.CategoryID, data);
		}
	}
	public VisualNovelCategoryData GetCategoryData(int id)
	{
		VisualNovelCategoryData data = null;
		if (m_VNCategoryDataDict.TryGetValue(id, out data) == false)
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::GetCategoryData(" + id.ToString() + "): key has not found!");

		return data;
	}

	/// <summary>
	/// A category is included when mainQuestID is at least its MissionID; with mainQuestID 10,
	/// MissionID 10 is included and 11 is not.
	/// </summary>
	public List<VisualNovelCategoryData> GetCategoryDataList(int mainQuestID)
	{
		List<VisualNovelCategoryData> list = new List<VisualNovelCategoryData>();
		foreach (var data in m_VNCategoryDataDict.Values)
		{
			if (mainQuestID >= data.MissionID)
				list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// Among main-quest categories that pass the same MissionID test, returns the one with the
	/// largest CategoryID, or null if none pass; since the running maximum starts at -1, a category
	/// with a negative ID is never picked.
	/// </summary>
	public VisualNovelCategoryData GetLastMainQuestCategoryData(int mainQuestID)
	{
		VisualNovelCategoryData data = null;
		int maximumCategoryID = -1;

		foreach (var categoryData in m_VNCategoryDataDict.Values)
		{
			if (categoryData.MainQuestFlag && mainQuestID >= categoryData.MissionID)
			{
				if(maximumCategoryID < categoryData.CategoryID)
				{
					data = categoryData;
					maximumCategoryID = categoryData.CategoryID;
				}
			}
		}
		return data;
	}
	/// <summary>
	/// Counts the novels whose Category has bit categoryID set. Example: Category 5 is binary 101,
	/// so it counts for category 2 (5 &gt;&gt; 2 is 1) but not for category 1 (5 &gt;&gt; 1 is 2,
	/// whose low bit is 0).
	/// </summary>
	public int GetCategoryCount(int categoryID)
	{
		int categoryCount = 0;
		foreach (var data in m_VNDataDict.Values)
		{
			if (((data.Category >> categoryID) & 0x1) == 0x1)
				++categoryCount;
		}
		return categoryCount;
	}

	/// <summary>
	/// Returns true when vnID's list in the category index holds categoryID, that is, when the
	/// novel belongs to the category; it returns false for every novel until CreatCategoryVNNoData
	/// has run.
	/// </summary>
	public bool IsCategoryNoData(int categoryID, int vnID)
	{
		if (m_CategoryVNNoDataDict.ContainsKey(vnID))
		{
			List<int> categoryList = m_CategoryVNNoDataDict[vnID];
			foreach (var cID in categoryList)
			{
				if (categoryID == cID)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// For each category, gathers the quests whose novel belongs to it as ReplayData carrying the
	/// novel's Order; a quest can appear under several categories, and a category with no matching
	/// quest is left out. The VisualNovelReplayData constructor sorts each group by that Order.
	/// </summary>
	public List<VisualNovelReplayData> VisualNovelReplayDataList(List<VisualNovelCategoryData> visualNovelCategoryList, List<UserQuestData> userQuestDataList)
	{
		List<VisualNovelReplayData> list = new List<VisualNovelReplayData>();

		foreach (var visualNovelCategoryData in visualNovelCategoryList)
		{
			List<VisualNovelReplayData.ReplayData> replayDataList = new List<VisualNovelReplayData.ReplayData>();

			foreach (var userQuestData in userQuestDataList)
			{
				var visualNovelID = userQuestData.MissionData.VisualNovelID;
				if (IsCategoryNoData(visualNovelCategoryData.CategoryID, visualNovelID))
				{
					replayDataList.Add(new VisualNovelReplayData.ReplayData(userQuestData, GetVisualNovelData(visualNovelID).Order));
				}
			}

			if (replayDataList.Count > 0)
				list.Add(new VisualNovelReplayData(visualNovelCategoryData, replayDataList));
		}

		return list;
	}
	/// <summary>
	/// Same membership test for one category, but the list comes back in the order of
	/// userQuestDataList; it is sorted only once passed to the VisualNovelReplayData constructor.
	/// </summary>
	public List<VisualNovelReplayData.ReplayData> VisualNovelReplayDataList(VisualNovelCategoryData visualNovelCategoryData, List<UserQuestData> userQuestDataList)
	{
		List<VisualNovelReplayData.ReplayData> replayDataList = new List<VisualNovelReplayData.ReplayData>();

		foreach (var userQuestData in userQuestDataList)
		{
			var visualNovelID = userQuestData.MissionData.VisualNovelID;
			if (IsCategoryNoData(visualNovelCategoryData.CategoryID, visualNovelID))
			{
				replayDataList.Add(new VisualNovelReplayData.ReplayData(userQuestData, GetVisualNovelData(visualNovelID).Order));
			}
		}

		return replayDataList;
	}

	/// <summary>
	/// Rebuilds the index from scratch. Each category is visited once and its ID is its dictionary
	/// key, so no novel's list holds a category ID twice; a novel in no category gets no entry.
	/// </summary>
	public void CreatCategoryVNNoData()
	{
		m_CategoryVNNoDataDict.Clear();

		List<int> categoryIDList;
		foreach (var categoryData in m_VNCategoryDataDict)
		{
			var categoryID = categoryData.Value.CategoryID;
			foreach (var vnData in m_VNDataDict.Values)
			{
				if (((vnData.Category >> categoryID) & 0x1) == 0x1)
				{
					if (m_CategoryVNNoDataDict.ContainsKey(vnData.ID))
						categoryIDList = m_CategoryVNNoDataDict[vnData.ID];
					else
						categoryIDList = new List<int>();

					categoryIDList.Add(categoryID);
					m_CategoryVNNoDataDict[vnData.ID] = categoryIDList;
				}
			}
		}
	}
	#endregion
	#region [ VisualNovel Data ]
	public void AddVisualNovelData(VisualNovelData data)
	{
		if (m_VNDataDict.ContainsKey(data.ID))
		{
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::AddVisualNovelData(" + data.ID.ToString() + ") key has already existed!");
		}
		else
		{
			m_VNDataDict.Add(data.ID, data);
        }
    }

	public VisualNovelData GetVisualNovelData(int id)
	{
		VisualNovelData data = null;
		if (m_VNDataDict.TryGetValue(id, out data) == false)
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::GetVisualNovelData(" + id.ToString() + "): key has not found!");

		return data;
	}

	public List<VisualNovelData> GetVisualNovelDataList()
    {
        return new List<VisualNovelData>(m_VNDataDict.Values);
    }

	#endregion
	#region [ Character Data ]
	public void AddCharacterData(VisualNovelCharData data)
	{
		if (m_VNCharDataDict.ContainsKey(data.ID))
		{
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::AddCharacterData(" + data.ID.ToString() + ") key has already existed!");
		}
		else
		{
			m_VNCharDataDict.Add(data.ID, data);
        }
    }
	public VisualNovelCharData GetCharacterData(int id)
	{
		VisualNovelCharData data = null;
		if (m_VNCharDataDict.TryGetValue(id, out data) == false)
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::GetCharacterData(" + id.ToString() + "): key has not found!");

		return data;
	}
	#endregion
	#region [ NPC Data ]
	public void AddNPCData(VisualNovelNPCData data)
	{
		if (m_VNNPCDataDict.ContainsKey(data.ID))
		{
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::AddNPCData(" + data.ID.ToString() + ") key has already existed!");
		}
		else
		{
			m_VNNPCDataDict.Add(data.ID, data);
        }
    }
	public VisualNovelNPCData GetNPCData(int id)
	{
		VisualNovelNPCData data = null;
		if (m_VNNPCDataDict.TryGetValue(id, out data) == false)
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::GetNPCData(" + id.ToString() + "): key has not found!");

		return data;
	}
	#endregion
	#region [ Map Type Data ]
	public void AddMapTypeData(int type, string colorString)
	{
		if (m_VNMapTypeDict.ContainsKey(type))
		{
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::AddMapTypeData(" + type.ToString() + ") key has already existed!");
		}
		else
		{
			m_VNMapTypeDict.Add(type, colorString);
        }
    }
	/// <summary>
	/// TryGetValue sets color to null on a miss, so an unknown type returns null rather than
	/// string.Empty.
	/// </summary>
	public string GetMapTypeColor(int type)
	{
		string color = string.Empty;
		if (m_VNMapTypeDict.TryGetValue(type, out color) == false)
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::GetMapTypeColor(" + type.ToString() + "): key has not found!");

		return color;
	}

	#endregion
	#region [ VisualNovel Log Data ]
	public void ClearCurrVisualNovelLogData()
	{
		m_CurrVNLogDataDict.Clear();
	}
	public void AddCurrVisualNovelLogData(VisualNovelLogData data)
	{
		if (m_CurrVNLogDataDict.ContainsKey(data.SceneID))
		{
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::AddCurrVisualNovelLogData(" + data.SceneID.ToString() + ") key has already existed!");
		}
		else
		{
			m_CurrVNLogDataDict.Add(data.SceneID, data);
		}
	}
	public VisualNovelLogData GetCurrVisualNovelLogData(int sceneID)
	{
		VisualNovelLogData data = null;
		if (m_CurrVNLogDataDict.TryGetValue(sceneID, out data) == false)
			GL.Inst.DebugLogWarning("VisualNovelDataMgr::GetCurrVisualNovelLogData(" + sceneID.ToString() + "): key has not found!");

		return data;
	}
	/// <summary>
	/// Unlike GetCurrVisualNovelLogData, this check logs no warning when the scene is missing.
	/// </summary>
	public bool HasCurrVisualNovelLogData(int sceneID)
	{
		return m_CurrVNLogDataDict.ContainsKey(sceneID);
	}
	/// <summary>
	/// True when any logged scene has the Finish mode; an empty log gives false.
	/// </summary>
	public bool HasCurrVisualNovelLogEnd()
	{
		bool hasEndLog = false;
		foreach (var vnLogData in m_CurrVNLogDataDict.Values)
		{
			if (vnLogData.SceneMode == GLEnum.VNSceneMode.Finish)
			{
				hasEndLog = true;
				break;
			}
		}
		return hasEndLog;
	}
	#endregion
}

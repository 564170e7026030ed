/*
 * Keeps one hired commander ID per territory ID. Loading a territory with no entry returns -1, and
 * saving replaces any earlier entry for that territory rather than failing on the duplicate key.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AllExploreCommander
{
	private Dictionary<long, long> m_CommanderDict;

	public AllExploreCommander()
	{
		m_CommanderDict = new Dictionary<long, long>();
	}

	public long LoadAllExPloreCommander(long territoryID)
	{
		long heroHiredID;
		if (!m_CommanderDict.TryGetValue(territoryID, out heroHiredID))
		{
			heroHiredID = -1L;
		}
		return heroHiredID;
	}

	public void SaveAllExplorerCommander(long territoryID, long heroHiredID)
	{
		if(m_CommanderDict.ContainsKey(territoryID))
		{
			m_CommanderDict.Remove(territoryID);
		}

		m_CommanderDict.Add(territoryID, heroHiredID);
	}
}

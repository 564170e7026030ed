/*
 * Groups the replayable quests of one visual novel category. ReplayData copies a quest's novel ID,
 * title and profile sprite and orders by the novel's Order value, and the constructor sorts the
 * group that way. As an equality comparer, two groups match when their categories have the same
 * CategoryID.
 */
using System;
using System.Collections.Generic;

public class VisualNovelReplayData : IEqualityComparer<VisualNovelReplayData>
{
	#region [ ReplayData ]
	public class ReplayData : IComparable<ReplayData>
	{
		int m_VisualNovelID;
		string m_Title;
		string m_ProfileName;
		int m_VisualNovelOrder;

		public ReplayData(UserQuestData userQuestData, int visualNovelOrder)
		{
			m_VisualNovelID = userQuestData.MissionData.VisualNovelID;
			m_Title = userQuestData.MissionData.Title;
			m_ProfileName = userQuestData.QuestData.ProfileSprite;
			m_VisualNovelOrder = visualNovelOrder;
		}

		public int VisualNovelID
		{
			get { return m_VisualNovelID; }
		}
		public string Title
		{
			get { return m_Title; }
		}
		public string ProfileName
		{
			get { return m_ProfileName; }
		}
		public int VisualNovelOrder
		{
			get { return m_VisualNovelOrder; }
		}
		public int CompareTo(ReplayData other)
		{
			return this.VisualNovelOrder.CompareTo(other.VisualNovelOrder);
		}
	}
	#endregion

	VisualNovelCategoryData m_VisualNovelCategoryData;
	List<ReplayData> m_VNReplayDataList;

	public VisualNovelReplayData()
	{
	}

	/// <summary>
	/// The list is stored by reference and sorted in place, so the caller's list is reordered too;
	/// List.Sort is unstable, so quests with equal Order may come out in any order.
	/// </summary>
	public VisualNovelReplayData(VisualNovelCategoryData vnCategoryData, List<ReplayData> vnReplayDataList)
	{
		m_VisualNovelCategoryData = vnCategoryData;
		m_VNReplayDataList = vnReplayDataList;
		m_VNReplayDataList.Sort();
	}

	public VisualNovelCategoryData VNCategoryData
	{
		get { return m_VisualNovelCategoryData; }
	}
	public List<ReplayData> VNReplayDataList
	{
		get { return m_VNReplayDataList; }
	}

	#region [ IEqualityComparer ]
	public int GetHashCode(VisualNovelReplayData co)
	{
		if (co == null)
		{
			return 0;
		}
		else
		{
			// Hashes by CategoryID, matching Equals, so equal groups hash alike; a null argument
			// hashes to 0.
			return co.m_VisualNovelCategoryData.CategoryID.GetHashCode();
		}
	}

	public bool Equals(VisualNovelReplayData x1, VisualNovelReplayData x2)
	{
		if (ReferenceEquals(x1, x2))
		{
			return true;
		}
		if (ReferenceEquals(x1, null) || ReferenceEquals(x2, null))
		{
			return false;
		}
		return x1.m_VisualNovelCategoryData.CategoryID == x2.m_VisualNovelCategoryData.CategoryID;
	}
	#endregion
}

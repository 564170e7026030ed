using System.Collections.Generic;

/// <summary>
/// One step of a hero collection (ManageInfo table): the heroes of a collection type to be raised
/// to a level, and the reward points for it. Steps sort by collection type, then step.
/// </summary>
public class HeroCollectionData : System.IComparable<HeroCollectionData>
{
	private int m_CollectionType;
	private int m_CollectionStep;
	private long m_TitleFmID;
	private long m_CollectPoint;
	private int m_LevelLimit;
	private bool m_Complete;

	public HeroCollectionData(JStruct.ManageInfoCodeData.HeroCollectionData collectionData)
	{
		m_CollectionType = collectionData.CollectionType;
		m_CollectionStep = collectionData.CollectionStep;
		m_TitleFmID = collectionData.TitleFmID;
		m_CollectPoint = collectionData.CollectPoint;
		m_LevelLimit = collectionData.LevelLimit;
		m_Complete = false;
	}

	public int CollectionType { get { return m_CollectionType; } }
	public int CollectionStep { get { return m_CollectionStep; } }
	public string Title { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TitleFmID); } }
	public long CollectPoint { get { return m_CollectPoint; } }
	public int LevelLimit { get { return m_LevelLimit; } }
	/// <summary>Set when every step of the collection has been collected.</summary>
	public bool Complete { get { return m_Complete; } set { m_Complete = value; } }

	public List<HeroUnitData> GetCollectionHeroList()
	{
		return DM.Inst.GetCollectionHeroUnitList(m_CollectionType);
	}

	public int CompareTo(HeroCollectionData other)
	{
		if (m_CollectionType != other.m_CollectionType)
		{
			return m_CollectionType.CompareTo(other.m_CollectionType);
		}
		return m_CollectionStep.CompareTo(other.m_CollectionStep);
	}
}

/*
 * Holds a hero skill notification with its ID, hero ID and hero level. Entries sort by hero ID and
 * then by level, and the notification ID plays no part in the ordering.
 */
using System;

public class HeroSkillNotifyData : IComparable<HeroSkillNotifyData>
{
	// 정보
	private long m_SkillNotifyID;
	private int m_HeroID;
	private int m_HeroLevel;


	// 생성자
	public HeroSkillNotifyData()
    {
	}


	// 프로퍼티
	public int HeroID
	{
		get { return m_HeroID; }
		set { m_HeroID = value; }
	}

	public long SkillNotifyID
	{
		get { return m_SkillNotifyID; }
		set { m_SkillNotifyID = value; }
	}

	public int HeroLevel
	{
		get { return m_HeroLevel; }
		set { m_HeroLevel = value; }
	}


	public int CompareTo(HeroSkillNotifyData other)
	{
		if (m_HeroID != other.m_HeroID)
        {
			return m_HeroID.CompareTo(other.m_HeroID);
        }

		return m_HeroLevel.CompareTo(other.HeroLevel);
    }
}

using System;

/// <summary>A dispatched hero (alone or as a corps) as the territory's dispatch list gives it.</summary>
public class DispatchHeroData : ExternalHeroData
{
	private long m_DispatchID;
	private long m_TargetTerritoryID;
	private DateTime m_DispatchTime;
	private long m_CorpsID;
	private int m_CorpsFlagID;
	private bool m_CorpsMasterFlag;

	public long DispatchID { get { return m_DispatchID; } set { m_DispatchID = value; } }
	public long TargetTerritoryID { get { return m_TargetTerritoryID; } set { m_TargetTerritoryID = value; } }
	public DateTime DispatchTime { get { return m_DispatchTime; } set { m_DispatchTime = value; } }
	public long CorpsID { get { return m_CorpsID; } set { m_CorpsID = value; } }
	public int CorpsFlagID { get { return m_CorpsFlagID; } set { m_CorpsFlagID = value; } }
	public bool CorpsMasterFlag { get { return m_CorpsMasterFlag; } set { m_CorpsMasterFlag = value; } }
	/// <summary>Dispatched as part of a corps (a corps ID is set).</summary>
	public bool IsCorps { get { return m_CorpsID > 0; } }
}

/// <summary>
/// A territory hero that is away from its territory (dispatched, or on a shrine exploration):
/// which hero it is, where it belongs and the land it went to.
/// </summary>
public class ExternalHeroData
{
	protected long m_HiredID = -1;
	protected TerritoryData m_CurrTerritory;
	protected KingdomData.NeighborLandData m_DispatchLandData;

	public long HiredID { get { return m_HiredID; } set { m_HiredID = value; } }
	public TerritoryData CurrTerritory { get { return m_CurrTerritory; } set { m_CurrTerritory = value; } }
	public KingdomData.NeighborLandData DispatchLandData { get { return m_DispatchLandData; } set { m_DispatchLandData = value; } }

	/// <summary>The hero in its territory's list; null without a territory or when it is not there.</summary>
	public TerritoryHeroData TerritoryHeroData
	{
		get { return (m_CurrTerritory == null) ? null : m_CurrTerritory.GetHeroData(m_HiredID); }
	}
}

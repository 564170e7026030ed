/// <summary>
/// A building a hero can be deployed in, as the castle's deploy list shows it. The list sorts the
/// castle or shrine first, then the patrol entry, then the other buildings by type.
/// </summary>
public class DeployBuildingData : System.IComparable<DeployBuildingData>
{
	private BuildingData m_BuildingData;

	public DeployBuildingData(BuildingData buildingData)
	{
		m_BuildingData = buildingData;
	}

	public BuildingData BuildingData { get { return m_BuildingData; } }

	private int SortRank
	{
		get
		{
			switch (m_BuildingData.BuildingType)
			{
				case GLEnum.BuildingType.Castle:
				case GLEnum.BuildingType.Shrine:
					return 0;
				case GLEnum.BuildingType.Patrol:
					return 1;
				default:
					return 2;
			}
		}
	}

	public int CompareTo(DeployBuildingData other)
	{
		if (SortRank != other.SortRank)
		{
			return SortRank.CompareTo(other.SortRank);
		}
		return m_BuildingData.BuildingType.CompareTo(other.m_BuildingData.BuildingType);
	}
}

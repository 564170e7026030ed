/// <summary>
/// Neighbour list reply carrying only the common ResCode.
/// </summary>
public class TerritoryNeighborListCBData : CommonCBData {
}

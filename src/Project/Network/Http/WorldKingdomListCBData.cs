/// <summary>
/// Kingdom list reply carrying only the common ResCode.
/// </summary>
public class WorldKingdomListCBData : CommonCBData {
}

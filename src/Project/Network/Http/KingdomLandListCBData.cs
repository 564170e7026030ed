/// <summary>
/// It adds no fields; callbacks get only the inherited CommonCBData values.
/// </summary>
public class KingdomLandListCBData : CommonCBData {
}

/// <summary>
/// Reply to the kingdom action check; it adds no fields to CommonCBData.
/// </summary>
public class KingdomActionCheckCBData : CommonCBData {
}

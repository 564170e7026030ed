/// <summary>
/// Reply to the kingdom action info request; it adds no fields.
/// </summary>
public class KingdomActionInfoCBData : CommonCBData {
}

/// <summary>
/// Reply to calling a kingdom action back; it adds no fields.
/// </summary>
public class KingdomActionBackCBData : CommonCBData {
}

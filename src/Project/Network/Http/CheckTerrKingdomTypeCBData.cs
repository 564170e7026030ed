/// <summary>
/// Reply to the territory kingdom type check; only the CommonCBData fields.
/// </summary>
public class CheckTerrKingdomTypeCBData : CommonCBData {
}

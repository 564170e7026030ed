/// <summary>
/// Reply to the kingdom action list request; only the CommonCBData fields.
/// </summary>
public class KingdomActionListCBData : CommonCBData {
}

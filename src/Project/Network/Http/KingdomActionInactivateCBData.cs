/// <summary>
/// Reply to inactivating a kingdom action, with its InactivateResCode.
/// </summary>
public class KingdomActionInactivateCBData : CommonCBData {
    public int InactivateResCode;
}

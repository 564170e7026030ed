/// <summary>
/// Reply to cancelling a kingdom action, with its ActionResCode.
/// </summary>
public class KingdomActionCancelCBData : CommonCBData {
    public int ActionResCode;
}

public class KingdomActionStartCBData : CommonCBData {
    /// <summary>
    /// The action start result, kept apart from the inherited ResCode.
    /// </summary>
    public int ActionResCode;
}

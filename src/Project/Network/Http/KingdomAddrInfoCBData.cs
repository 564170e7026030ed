public class KingdomAddrInfoCBData : CommonCBData {
    /// <summary>
    /// Zero means found; only then is the current kingdom replaced.
    /// </summary>
    public int AddrResCode;
}

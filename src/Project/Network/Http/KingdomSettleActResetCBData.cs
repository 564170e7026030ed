public class KingdomSettleActResetCBData : CommonCBData {
    /// <summary>
    /// Reset result, read apart from the common ResCode.
    /// </summary>
    public int ResetResCode;
}

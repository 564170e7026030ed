/// <summary>
/// Reply to resetting the shrine action interval, with its ResetResCode.
/// </summary>
public class KingdomShrineActResetCBData : CommonCBData {
    public int ResetResCode;
}

/// <summary>
/// Callback data for the ad reward receipt, with its own result code.
/// </summary>
public class AdvertisementRewardReceiveCBData : CommonCBData {
    public int ReceiveResCode;
}

/// <summary>
/// Callback data for the ad reward info, with its reward result code.
/// </summary>
public class AdvertisementRewardInfoCBData : CommonCBData {
    public int RewardResCode;
}

/// <summary>
/// Exploration reward reply carrying RewardResCode beside ResCode.
/// </summary>
public class ShrineExplorationRewardCBData : CommonCBData {
    public int RewardResCode;
}

/// <summary>
/// Collect reply with ReceiveResCode beside the common ResCode field.
/// </summary>
public class RewardHeroGradeCollectCBData : CommonCBData {
    public int ReceiveResCode;
}

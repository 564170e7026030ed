/// <summary>
/// Reply to receiving a Facebook boast reward, with its ReceiveResCode.
/// </summary>
public class FBBoastRewardReceiveCBData : CommonCBData {
    public int ReceiveResCode;
}

/// <summary>
/// Reply to receiving a family diamond bonus: the count and the result code.
/// </summary>
public class FamilyBonusDiaReceiveCBData : CommonCBData {
    public int BonusDiaCount;
    public int ReceiveResCode;
}

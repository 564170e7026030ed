/// <summary>
/// Reply to cancelling an arm unit drill, with its CancelResCode.
/// </summary>
public class CancelArmUnitDrillCBData : CommonCBData {
    public int CancelResCode;
}

/// <summary>
/// Reply to deleting an arm unit, with its DeleteResCode.
/// </summary>
public class DeleteArmUnitCBData : CommonCBData {
    public int DeleteResCode;
}

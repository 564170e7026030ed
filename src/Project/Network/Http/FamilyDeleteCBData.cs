/// <summary>
/// Reply to deleting a family entry, with its DeleteResCode.
/// </summary>
public class FamilyDeleteCBData : CommonCBData {
    public int DeleteResCode;
}

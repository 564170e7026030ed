/// <summary>
/// Reply to refusing a family request, with its RefuseResCode.
/// </summary>
public class FamilyRefuseCBData : CommonCBData {
    public int RefuseResCode;
}

/// <summary>
/// Reply to sending a family request, with its RequestResCode.
/// </summary>
public class FamilyRequestCBData : CommonCBData {
    public int RequestResCode;
}

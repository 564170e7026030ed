/// <summary>
/// Reply to approving a family request, with its ApproveResCode.
/// </summary>
public class FamilyApproveCBData : CommonCBData {
    public int ApproveResCode;
}

/// <summary>
/// Reply to cancelling a family request, with its CancelResCode.
/// </summary>
public class FamilyRequestCancelCBData : CommonCBData {
    public int CancelResCode;
}

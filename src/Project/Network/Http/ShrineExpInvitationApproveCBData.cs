/// <summary>
/// Approve reply: ApproveResCode, HellgateBuildingLevel, HiredID and IsApproveFlag together.
/// </summary>
public class ShrineExpInvitationApproveCBData : CommonCBData {
    public int ApproveResCode;
    public int HellgateBuildingLevel;
    public long HiredID;
    public bool IsApproveFlag;
}

/// <summary>
/// Reply to approving a guild invitation, with its ApproveResCode.
/// </summary>
public class GuildInviteApproveCBData : CommonCBData {
    public int ApproveResCode;
}

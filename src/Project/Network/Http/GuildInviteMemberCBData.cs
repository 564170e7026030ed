/// <summary>
/// Reply to inviting a guild member, with its InviteResCode.
/// </summary>
public class GuildInviteMemberCBData : CommonCBData {
    public int InviteResCode;
}

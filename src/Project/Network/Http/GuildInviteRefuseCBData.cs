/// <summary>
/// Reply to refusing a guild invitation, with its RefuseResCode.
/// </summary>
public class GuildInviteRefuseCBData : CommonCBData {
    public int RefuseResCode;
}

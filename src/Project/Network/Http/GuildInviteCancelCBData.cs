/// <summary>
/// Reply to cancelling a guild invitation, with its CancelResCode.
/// </summary>
public class GuildInviteCancelCBData : CommonCBData {
    public int CancelResCode;
}

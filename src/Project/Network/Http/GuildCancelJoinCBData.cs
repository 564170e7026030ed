/// <summary>
/// Reply to cancelling a guild join request, with its CancelResCode.
/// </summary>
public class GuildCancelJoinCBData : CommonCBData {
    public int CancelResCode;
}

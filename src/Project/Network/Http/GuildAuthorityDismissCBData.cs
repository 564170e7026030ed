/// <summary>
/// Reply to dismissing a guild authority, with its DismissResCode.
/// </summary>
public class GuildAuthorityDismissCBData : CommonCBData {
    public int DismissResCode;
}

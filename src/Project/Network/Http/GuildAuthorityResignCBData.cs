/// <summary>
/// Reply to resigning a guild authority, with its ResignResCode.
/// </summary>
public class GuildAuthorityResignCBData : CommonCBData {
    public int ResignResCode;
}

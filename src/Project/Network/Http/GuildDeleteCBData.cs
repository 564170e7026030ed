/// <summary>
/// Reply to deleting a guild, with its DeleteResCode.
/// </summary>
public class GuildDeleteCBData : CommonCBData {
    public int DeleteResCode;
}

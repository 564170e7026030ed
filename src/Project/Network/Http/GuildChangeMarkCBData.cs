/// <summary>
/// Reply to changing the guild mark, with its ChangeResCode.
/// </summary>
public class GuildChangeMarkCBData : CommonCBData {
    public int ChangeResCode;
}

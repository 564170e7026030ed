/// <summary>
/// Reply to changing the guild notice, with its ChangeResCode.
/// </summary>
public class GuildChangeNoticeCBData : CommonCBData {
    public int ChangeResCode;
}

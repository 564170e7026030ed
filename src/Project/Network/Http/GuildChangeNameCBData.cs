/// <summary>
/// Reply to changing the guild name, with its ChangeResCode.
/// </summary>
public class GuildChangeNameCBData : CommonCBData {
    public int ChangeResCode;
}

/// <summary>
/// Reply to changing the guild shrine count, with its ChangeResCode.
/// </summary>
public class GuildShrineCountChangeCBData : CommonCBData {
    public int ChangeResCode;
}

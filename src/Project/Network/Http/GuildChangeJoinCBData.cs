/// <summary>
/// Reply to changing the guild join setting, with its ChangeResCode.
/// </summary>
public class GuildChangeJoinCBData : CommonCBData {
    public int ChangeResCode;
}

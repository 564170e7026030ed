/// <summary>
/// Reply to setting the guild shrine period, with its ChangeResCode.
/// </summary>
public class GuildShrinePeriodSetCBData : CommonCBData {
    public int ChangeResCode;
}

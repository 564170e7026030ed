/// <summary>
/// Reply to leaving a guild, with its LeaveResCode.
/// </summary>
public class GuildLeaveCBData : CommonCBData {
    public int LeaveResCode;
}

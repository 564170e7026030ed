/// <summary>
/// Reply to forcing a member out of a guild, with its ForceResCode.
/// </summary>
public class GuildForceLeaveCBData : CommonCBData {
    public int ForceResCode;
}

/// <summary>
/// Reply to refusing a guild join request, with its RefuseResCode.
/// </summary>
public class GuildJoinRefuseCBData : CommonCBData {
    public int RefuseResCode;
}

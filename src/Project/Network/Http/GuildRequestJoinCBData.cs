/// <summary>
/// Reply to requesting to join a guild, with its JoinResCode.
/// </summary>
public class GuildRequestJoinCBData : CommonCBData {
    public int JoinResCode;
}

/// <summary>
/// Reply to approving a guild join request, with its ApproveResCode.
/// </summary>
public class GuildJoinApproveCBData : CommonCBData {
    public int ApproveResCode;
}

/// <summary>
/// Reply to a guild diplomacy approval: result code and the approval flag.
/// </summary>
public class GuildDiplomacyApproveCBData : CommonCBData {
    public int ApproveResCode;
    public bool ApproveFlag;
}

/// <summary>
/// Invite reply with InviteResCode beside the inherited result fields.
/// </summary>
public class ShrineExplorationInviteCBData : CommonCBData {
    public int InviteResCode;
}

/// <summary>
/// Reply to inviting Facebook friends, with its InviteResCode.
/// </summary>
public class FBInviteFriendsCBData : CommonCBData {
    public int InviteResCode;
}

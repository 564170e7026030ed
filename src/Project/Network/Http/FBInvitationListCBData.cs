/// <summary>
/// Reply to the Facebook invitation list; it adds no fields to CommonCBData.
/// </summary>
public class FBInvitationListCBData : CommonCBData {
}

/// <summary>
/// Reply to sending a family message, with its SendResCode.
/// </summary>
public class FamilyMessageSendCBData : CommonCBData {
    public int SendResCode;
}

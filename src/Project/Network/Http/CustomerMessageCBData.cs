/// <summary>
/// Reply to sending a customer message, with its SendResCode.
/// </summary>
public class CustomerMessageCBData : CommonCBData {
    public int SendResCode;
}

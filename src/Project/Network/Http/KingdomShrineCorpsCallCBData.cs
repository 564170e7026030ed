/// <summary>
/// Reply to calling the shrine corps, with its CallResCode.
/// </summary>
public class KingdomShrineCorpsCallCBData : CommonCBData {
    public int CallResCode;
}

/// <summary>
/// Reply to receiving guild trade tax: the gold count and the result code.
/// </summary>
public class GuildReceiveTradeTaxCBData : CommonCBData {
    public long TaxGoldCount;
    public int ReceiveResCode;
}

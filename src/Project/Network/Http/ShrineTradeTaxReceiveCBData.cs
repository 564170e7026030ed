/// <summary>
/// Tax receive reply: ReceiveResCode and TaxGoldCount as a long, not a double.
/// </summary>
public class ShrineTradeTaxReceiveCBData : CommonCBData {
    public int ReceiveResCode;
    public long TaxGoldCount;
}

/// <summary>
/// Reply to collecting trade gold: CollectResCode and the collected gold count.
/// </summary>
public class CollectTradeGoldCountCBData : CommonCBData {
    public int CollectResCode;
    public long CollectGoldCount;
}

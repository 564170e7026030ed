/// <summary>
/// Reply to buying a guild mark, with its BuyResCode.
/// </summary>
public class GuildBuyMarkCBData : CommonCBData {
    public int BuyResCode;
}

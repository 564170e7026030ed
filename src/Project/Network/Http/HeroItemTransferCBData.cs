/// <summary>
/// Reply to transferring a hero item, with its TransResCode.
/// </summary>
public class HeroItemTransferCBData : CommonCBData {
    public int TransResCode;
}

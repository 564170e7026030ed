/// <summary>
/// Reply to enchanting a hero item, with its EnchantResCode.
/// </summary>
public class HeroItemEnchantCBData : CommonCBData {
    public int EnchantResCode;
}

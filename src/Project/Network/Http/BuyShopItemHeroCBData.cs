/// <summary>
/// Callback data for buying a hero item: result code, quest, hero, item and item use data.
/// </summary>
public class BuyShopItemHeroCBData : CommonCBData {
    public int BuyItemResCode;
    public UserQuestData userQuestData;
    public int HeroID;
    public ShopItemData ShopItemData;
    public TerritoryData.ItemUsingData ItemUsingData;
}

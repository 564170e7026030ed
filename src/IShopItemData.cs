/// <summary>
/// A shop product, bought with game currency (ShopItemData) or with cash in a store
/// (ShopItemCashData).
/// </summary>
public interface IShopItemData
{
	int ID { get; }
	string Name { get; }
	string Description { get; }
	string ProfileSprite { get; }
	double PayCount { get; }
	int VIPPoint { get; }
}

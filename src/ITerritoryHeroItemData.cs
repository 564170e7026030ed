/// <summary>
/// A hero item held in a territory: equipped on a hero (ItemData), in a hero's inventory
/// (InvenData) or in the territory's storage (ItemStorageData). ItemStoreType and SlotID are where
/// it is kept; CurItemStoreType and CurSlotID where it is while being moved.
/// </summary>
public interface ITerritoryHeroItemData
{
	GLEnum.ItemStoreType ItemStoreType { get; }
	GLEnum.ItemStoreType CurItemStoreType { get; set; }
	long ItemGainedID { get; }
	int SlotID { get; }
	int CurSlotID { get; set; }
	int ItemCount { get; }
	TerritoryData.ItemGainedData ItemGainedData { get; set; }
}

// The ShopItem code table as CodeDataExtractor reads it from the table's JSON: each property is a key,
// each array a list of rows.
namespace JStruct
{
	/// <summary>
	/// Holds two row lists side by side, and both row types carry a ShopItemID field; nothing in
	/// the type joins the two lists.
	/// </summary>
	public class ShopItemCodeData
	{
		public ShopItemData[] ShopItemDataList { get; set; }
		public ShopItemCashData[] ShopItemCashDataList { get; set; }

		public class ShopItemCashData
		{
			public int ShopItemID { get; set; }
			public int ItemGroupID { get; set; }
			public GLEnum.MarketType MarketType { get; set; }
			public GLEnum.ProductType ProductType { get; set; }
			public string BundleIdentifier { get; set; }
			public string MarketItemID { get; set; }
			/// <summary>
			/// ItemCount, BonusItemCount and PayCount are double, so fractional amounts keep their
			/// fraction, while VIPPoint is a whole int.
			/// </summary>
			public double ItemCount { get; set; }
			public double BonusItemCount { get; set; }
			public int VIPPoint { get; set; }
			public double PayCount { get; set; }
			public long ItemBtnNameFmID { get; set; }
			public long ItemNameFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			/// <summary>
			/// ShowFlag is an int rather than a bool, so any value other than 0 and 1 is kept as
			/// read.
			/// </summary>
			public int ShowFlag { get; set; }
		}

		public class ShopItemData
		{
			public int ShopItemID { get; set; }
			public GLEnum.ShopItemCategory ItemCategory { get; set; }
			public GLEnum.ShopItemType ItemType { get; set; }
			public GLEnum.ShopItemRangeType ItemRange { get; set; }
			public GLEnum.ShopPayCalcType PayCalcType { get; set; }
			public GLEnum.ShopItemPayType PayType { get; set; }
			public double ItemCount { get; set; }
			public int VIPPoint { get; set; }
			public double PayCount { get; set; }
			/// <summary>
			/// DurationTime is a long, unlike the int ReqTime fields of the Quest and Tech rows.
			/// </summary>
			public long DurationTime { get; set; }
			public long ItemNameFmID { get; set; }
			public long DescriptionFmID { get; set; }
			public string ProfileSpriteName { get; set; }
			public string IconSpriteName { get; set; }
			public double ItemVariable1 { get; set; }
			/// <summary>
			/// PackageFlag and ShrinePurchaseFlag are int, not bool, like ShowFlag in the cash
			/// rows.
			/// </summary>
			public int PackageFlag { get; set; }
			public int ShowConditionID { get; set; }
			public int ShrinePurchaseFlag { get; set; }
		}
	}
}

/*
 * Callback data for buying a package: its result code and BuyItemList.
 */
using System.Collections.Generic;

public class BuyShopItemPackageCBData : CommonCBData {
    public int BuyItemResCode;
    public List<int> BuyItemList;
}

/*
 * Buys a package shop item under header 1802. Item usage, resources, trade gold totals and
 * diamonds are refreshed from every response. On BuyItemResCode 0, each ID in ItemBuyList is
 * recorded as bought and returned in BuyItemList, and a gold-paid package is removed from the
 * unprocessed list. The territory's buy-item callback then fires before the caller's.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/BuyShopItemPackage")]
	public class BuyShopItemPackage : ProtocolBase
	{
		public int m_ItemID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1802;

			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"ShopItemID", m_ItemID}
			};

			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			BuyShopItemPackageCBData cbData = new BuyShopItemPackageCBData();

			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BuyItemResCode = JsonUtil.GetIntValue(dataDict, "BuyItemResCode");
			DM.TerritoryDataExtractor.ExtractItemUsingDataList(dataDict);
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
			DM.TerritoryDataExtractor.ExtractTotalTradeGoldCountData(dataDict);
			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

			if (cbData.BuyItemResCode == 0)
			{
				// Created only on success, so BuyItemList stays unassigned for a refused purchase.
				cbData.BuyItemList = new List<int>();
				List<object> buyItemIDList = JsonUtil.GetListValue(dataDict, "ItemBuyList");
				// Each entry is unboxed as long, so the list must hold boxed long values. Each one
				// is narrowed to int for the buy record and the result list.
				foreach (long itemID in buyItemIDList)
				{
					DM.Inst.UserInfoData.ExtractBuyShopItemData((int)itemID);
					cbData.BuyItemList.Add((int)itemID);
				}

				ShopItemData packageItem = DM.Inst.GetShopItemData(m_ItemID);
				if (packageItem.PayType == GLEnum.ShopItemPayType.Gold)
				{
					DM.Inst.UserInfoData.CurrTerritoryData.RemoveUnprocItem(m_ItemID);
				}
			}

			if (cbData.BuyItemResCode == 0)
			{
				// Runs after the package handling above, so listeners see the recorded purchases.
				DM.Inst.UserInfoData.CurrTerritoryData.CallBuyItemDataCallBack();
			}

			m_CallBack(cbData);
		}
	}
}

/*
 * Buys several exchange items in one request by sending the ID list under header 1801. Resources
 * are refreshed from every response. On BuyItemResCode 0, the current territory's buy-item
 * callback fires before the caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	/// <summary>
	/// 거래소 아이템 리스트를 일괄 구매한다.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/BuyShopItemList")]
	public class BuyShopItemList : ProtocolBase
	{
		public List<int> m_ItemIDList;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1801;

			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"ShopItemIDList", m_ItemIDList}
			};

			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			BuyShopItemListCBData cbData = new BuyShopItemListCBData();

			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BuyItemResCode = JsonUtil.GetIntValue(dataDict, "BuyItemResCode");
			// Applied even when the purchase fails. No per-item buy records or item usage are read
			// by this protocol.
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

			if (cbData.BuyItemResCode == 0)
			{
				DM.Inst.UserInfoData.CurrTerritoryData.CallBuyItemDataCallBack();
			}

			m_CallBack(cbData);
		}
	}
}

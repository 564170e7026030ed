/*
 * Buys a shop item under header 1800 and copies the outcome into a BuyShopItemCBData. Diamonds,
 * the matching item-usage entry and any ordered quest are read from every response. Territory
 * usage, resources, trade gold totals and the buy record are applied only when m_TerritoryID is
 * -1. The current territory's buy-item callback fires only on BuyItemResCode 0, and runs before
 * the caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/BuyShopItem")]
	public class BuyShopItem : ProtocolBase
	{
		public int m_ShopItemID;
		/// <summary>
		/// The value -1 selects the branch that updates item usage, resources and trade gold totals
		/// locally.
		/// </summary>
		public long m_TerritoryID;
		/// <summary>
		/// Echoed back unchanged in cbData.StringValue.
		/// </summary>
		public string m_StringValue;
		public int m_ExtensionCount;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1800;

			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"ShopItemID", m_ShopItemID},
				{"TerritoryID", m_TerritoryID},
				{"StringValue", m_StringValue},
				{"ExtensionCount", m_ExtensionCount}
			};

			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			BuyShopItemCBData cbData = new BuyShopItemCBData();
			ShopItemData shopData = DM.Inst.GetShopItemData(m_ShopItemID);

			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BuyItemResCode = JsonUtil.GetIntValue(dataDict, "BuyItemResCode");
			cbData.StringValue = m_StringValue;
			// Read for every response, whatever BuyItemResCode is.
			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

			if (m_TerritoryID == -1)
			{
				DM.TerritoryDataExtractor.ExtractItemUsingDataList(dataDict);
				DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
				DM.TerritoryDataExtractor.ExtractTotalTradeGoldCountData(dataDict);

				// Inside the -1 branch, the buy record is added only for a successful purchase;
				// the extractions above run either way.
				if (cbData.BuyItemResCode == 0)
				{
					DM.Inst.UserInfoData.ExtractBuyShopItemData(m_ShopItemID);
				}
			}

			// Not gated on the result code. The first ItemUsingList entry with this shop item ID
			// becomes ItemUsingData, or it is null if none matches or the item is unknown locally.
			List<object> itemUsingList = JsonUtil.GetListValue(dataDict, "ItemUsingList");
			TerritoryData.ItemUsingData usingData = null;
			if (shopData != null)
			{
				foreach (Dictionary<string, object> itemDict in itemUsingList)
				{
					if (m_ShopItemID == JsonUtil.GetIntValue(itemDict, "ShopItemID"))
					{
						usingData = new TerritoryData.ItemUsingData();
						usingData.ItemUsingID = JsonUtil.GetLongValue(itemDict, "ItemUsingID");
						usingData.ShopItemData = shopData;
						usingData.ItemCount = JsonUtil.GetDoubleValue(itemDict, "ItemCount");
						usingData.UsingStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(itemDict, "UsingStartTime"));
						usingData.DurationTime = JsonUtil.GetLongValue(itemDict, "DurationTime");
						break;
					}
				}
			}
			cbData.ItemUsingData = usingData;

			int questID = JsonUtil.GetIntValue(dataDict, "QuestID");
			// A QuestID of -1 or lower means no quest data is attached.
			if (questID > -1)
			{
				UserQuestData userQuestData = new UserQuestData();
				userQuestData.QuestData = DM.Inst.GetQuestData(questID);
				userQuestData.MissionID = JsonUtil.GetIntValue(dataDict, "MissionID");
				userQuestData.ProgressType = GLEnum.QuestProgressType.Ordered;
				userQuestData.UserInfoData = DM.Inst.UserInfoData;
				userQuestData.OrderedID = JsonUtil.GetLongValue(dataDict, "OrderedID");
				userQuestData.MissionStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "MissionStartTime"));
				cbData.userQuestData = userQuestData;
			}

			if (cbData.BuyItemResCode == 0)
			{
				// Fires before m_CallBack, so territory listeners run ahead of the caller.
				DM.Inst.UserInfoData.CurrTerritoryData.CallBuyItemDataCallBack();
			}

			m_CallBack(cbData);
		}
	}

}

/*
 * Buys a hero-exchange shop item by ID under header 1803. When the server returns BuyItemResCode
 * 0, a gold-paid item is dropped from the territory's unprocessed list. Each name in the
 * response's KeyGroupList then selects which part of the response is applied: shop item usage,
 * territory resources, an ordered quest, user balances, a random hero ID, VIP effects or army
 * units. The callback always receives the result codes and local shop item data, plus whatever the
 * applied groups filled in.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	/// <summary>
	/// 영웅거래소 아이템을 구매한다.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/BuyShopHeroItem")]
	public class BuyShopHeroItem : ProtocolBase
	{
		/// <summary>
		/// Sent to the server, and also used to look up ShopItemData and to match the ItemUsingList
		/// entry.
		/// </summary>
		public int m_ItemID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1803;

			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"ShopItemID", m_ItemID}
				,{"BundleIdentifier", "com.example.game"}
			};

			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			BuyShopItemHeroCBData cbData = new BuyShopItemHeroCBData();
			// Looked up before the result code is known, so the callback carries it even for a
			// refused purchase.
			ShopItemData shopData = DM.Inst.GetShopItemData(m_ItemID);
            
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BuyItemResCode = JsonUtil.GetIntValue(dataDict, "BuyItemResCode");
			cbData.ShopItemData = shopData;

			if (cbData.BuyItemResCode == 0)
			{
				// Only gold-paid items are removed from the unprocessed item list; other pay types
				// keep their entry.
				if (shopData.PayType == GLEnum.ShopItemPayType.Gold)
				{
					DM.Inst.UserInfoData.CurrTerritoryData.RemoveUnprocItem(m_ItemID);
				}

				// Groups are handled in list order. Each entry is cast to string and parsed by
				// name with Enum.Parse, which throws on a name the enum does not define; a defined
				// name with no case below is ignored.
				List<object> updateTypeList = JsonUtil.GetListValue(dataDict, "KeyGroupList");
				foreach (string updateType in updateTypeList)
				{
					switch (((GLEnum.InfoUpdateType)System.Enum.Parse(typeof(GLEnum.InfoUpdateType), updateType)))
					{
						// The ItemUsingList scan stops at the first entry whose ShopItemID equals
						// m_ItemID. For entries with IDs 3 then 5 and m_ItemID 5, the second is
						// used. With no match, ItemUsingData stays null.
						case GLEnum.InfoUpdateType.ShopItem:
							DM.TerritoryDataExtractor.ExtractItemUsingDataList(dataDict);
							DM.Inst.UserInfoData.ExtractBuyShopItemData(m_ItemID);
							List<object> itemUsingList = JsonUtil.GetListValue(dataDict, "ItemUsingList");
							TerritoryData.ItemUsingData usingData = null;

							if (shopData != null)
							{
								foreach (Dictionary<string, object> itemDict in itemUsingList)
								{
									if (m_ItemID == JsonUtil.GetIntValue(itemDict, "ShopItemID"))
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
							break;
						case GLEnum.InfoUpdateType.TerrResource:
							DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
							break;
						case GLEnum.InfoUpdateType.Quest:
							int questID = JsonUtil.GetIntValue(dataDict, "QuestID");
							// A QuestID of -1 or lower leaves userQuestData unset. Otherwise an
							// ordered quest is built from the response's mission ID, order ID and
							// start time.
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
							break;
						// Refreshes diamonds, special resources, VIP points and reputation from
						// the same response.
						case GLEnum.InfoUpdateType.UserInfo:
							UserInfoData userInfoData = DM.Inst.UserInfoData;
							userInfoData.ExtractDiaCount(dataDict);
                            userInfoData.ExtractSpecialRes(dataDict);
                            userInfoData.ExtractVIPPoint(dataDict);
							userInfoData.ExtractReputationData(dataDict);
							break;
						case GLEnum.InfoUpdateType.RandomHero:
							// Only the hero ID is passed on; no hero data is changed here.
							cbData.HeroID = JsonUtil.GetIntValue(dataDict, "HeroID");
							break;
						case GLEnum.InfoUpdateType.UserVIPEffect:
							DM.Inst.UserInfoData.ExtractUserVIPEffectData(dataDict);
							break;
						// Refreshes both the army unit data and the territory's total army unit
						// list.
						case GLEnum.InfoUpdateType.TerrArmUnit:
							DM.TerritoryDataExtractor.ExtractArmUnitData(dataDict);
							DM.TerritoryDataExtractor.ExtractTerritoryTotaArmUnitList(dataDict);
							break;
					}
				}
			}
			// Invoked after all groups are applied, so the callback sees the updated local data.
			m_CallBack(cbData);
		}
	}

}

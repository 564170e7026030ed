/*
 * Reports the purchase held in m_AmazonPurchase to the server under header 1815. When the server
 * accepts it, the resulting diamond, VIP and resource changes are applied locally before the
 * outcome and the original purchase go to the registered callback.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/BuyAmazonInAppItem")]
	public class BuyAmazonInAppItem : ProtocolBase
	{
		/// <summary>
		/// Must be assigned before the request is built; every purchase field in the packet is read
		/// from it with no null check.
		/// </summary>
		public AmazonIapData m_AmazonPurchase;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			// The header ID is assigned inside MakeSendingPacket, so m_HeaderID reads 1815 only
			// after the packet has been built.
			m_HeaderID = 1815;
			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"OrderID", m_AmazonPurchase.ReceiptId},
				{"AmazonUserID", m_AmazonPurchase.UserId},
				{"PackageName", "com.example.game"},
				{"ProductID", m_AmazonPurchase.Sku},
				{"PurchaseTime", m_AmazonPurchase.PurchaseDate},
				{"DeveloperPayload", m_AmazonPurchase.DeveloperPayload}
			};

			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			BuyAmazonInAppItemCBData cbData = new BuyAmazonInAppItemCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BuyItemResCode = JsonUtil.GetIntValue(dataDict, "BuyItemResCode");
			cbData.PurchaseData = m_AmazonPurchase;

			if (cbData.BuyItemResCode == 0)
			{
				// Runs only for a zero BuyItemResCode. The DiaDouble shop item is hidden in the
				// current territory, and the IsHideItem check keeps its ID from being added twice.
				ShopItemData doubleItem = DM.Inst.GetShopItemData(GLEnum.ShopItemType.DiaDouble);
				if (doubleItem != null)
				{
					if (!DM.Inst.UserInfoData.CurrTerritoryData.IsHideItem(GLEnum.ShopItemType.DiaDouble))
					{
						DM.Inst.UserInfoData.CurrTerritoryData.AddHideItem(doubleItem.ID);
					}
				}
				DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
				DM.Inst.UserInfoData.ExtractVIPPoint(dataDict);
				DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
			}
			// Runs for every response, so the caller gets the purchase back whether or not it was
			// accepted.
			m_CallBack(cbData);
		}
	}
}

/*
 * Reports a Prime31 GooglePurchase to the server under header 1811. If the server returns
 * BuyItemResCode 0, it hides the DiaDouble shop item and refreshes diamonds, VIP points and
 * resources, then invokes the callback with the purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/BuyGoogleInAppItem")]
	public class BuyGoogleInAppItem : ProtocolBase
	{
		/// <summary>
		/// Must be assigned before sending; the packet reads seven fields from it without a null
		/// check.
		/// </summary>
		public GooglePurchase m_GooglePurchase;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1811;
			// The purchase state enum is sent as its integer value. Here the package name comes
			// from the purchase itself, not from a fixed string.
			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"OrderID", m_GooglePurchase.orderId},
				{"PackageName", m_GooglePurchase.packageName},
				{"ProductID", m_GooglePurchase.productId},
				{"PurchaseTime", m_GooglePurchase.purchaseTime},
				{"PurchaseState", (int)m_GooglePurchase.purchaseState},
				{"PurchaseToken", m_GooglePurchase.purchaseToken},
				{"DeveloperPayload", m_GooglePurchase.developerPayload}
			};
			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			BuyGoogleInAppItemCBData cbData = new BuyGoogleInAppItemCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BuyItemResCode = JsonUtil.GetIntValue(dataDict, "BuyItemResCode");
			cbData.PurchaseData = m_GooglePurchase;

			// A nonzero BuyItemResCode skips every local update.
			if (cbData.BuyItemResCode == 0)
			{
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
			// Called for both outcomes, carrying the original purchase.
			m_CallBack(cbData);
		}
	}
}

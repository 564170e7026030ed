/*
 * Reports a StoreKit transaction, with its receipt and developer payload, under header 1813. On a
 * zero BuyItemResCode it hides the DiaDouble shop item and refreshes diamonds, VIP points and
 * resources, then passes the result and the transaction to the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/BuyAppleInAppItem")]
	public class BuyAppleInAppItem : ProtocolBase
	{
		/// <summary>
		/// Supplies OrderID, ProductID and PurchaseState. This field and the two strings below must
		/// be set before the packet is built.
		/// </summary>
		public StoreKitTransaction m_TransactionData;
		public string m_ReceiptData;
		public string m_DeveloperPayload;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1813;
			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"OrderID", m_TransactionData.transactionIdentifier},
				{"ProductID", m_TransactionData.productIdentifier},
				{"PurchaseState", m_TransactionData.transactionState},
				{"DeveloperPayload", m_DeveloperPayload},
				{"TransactionReceipt", m_ReceiptData}
			};
			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			BuyAppleInAppItemCBData cbData = new BuyAppleInAppItemCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BuyItemResCode = JsonUtil.GetIntValue(dataDict, "BuyItemResCode");
			cbData.TransactionData = m_TransactionData;

			// Nothing local changes unless BuyItemResCode is 0; any other code goes straight to
			// the callback with ResCode and BuyItemResCode filled in.
			if (cbData.BuyItemResCode == 0)
			{
				ShopItemData doubleItem = DM.Inst.GetShopItemData(GLEnum.ShopItemType.DiaDouble);
				if (doubleItem != null)
				{
					// AddHideItem is skipped when the item is already hidden, so repeated
					// purchases do not add the ID again.
					if (!DM.Inst.UserInfoData.CurrTerritoryData.IsHideItem(GLEnum.ShopItemType.DiaDouble))
					{
						DM.Inst.UserInfoData.CurrTerritoryData.AddHideItem(doubleItem.ID);
					}
				}
				DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
				DM.Inst.UserInfoData.ExtractVIPPoint(dataDict);
				DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
			}
			// Invoked on every response, with the transaction attached.
			m_CallBack(cbData);
		}
	}
}

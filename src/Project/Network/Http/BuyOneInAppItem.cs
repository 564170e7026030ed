/*
 * Reports a purchase under header 1814 from one of two sources. When m_OneVerifyReceipt is set,
 * the product ID, payload, amount and time come from its first product and the state is 0.
 * Otherwise they come from m_OneProduct and the state is 2. Response handling hides DiaDouble and
 * refreshes diamonds, VIP points and resources, and the callback gets the product ID rather than a
 * purchase object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/BuyNaverInAppItem")]
	public class BuyOneInAppItem : ProtocolBase
	{
		/// <summary>
		/// May be null; OrderID and SignData are then sent as empty strings.
		/// </summary>
		public IapResponse.Response m_OnePurchase;
		/// <summary>
		/// Read only when m_OneVerifyReceipt is null, and in that case it must be set.
		/// </summary>
		public IapResponse.Product m_OneProduct;
		/// <summary>
		/// When set, only product[0] is used, so it must hold at least one product.
		/// </summary>
		public IapVerifyReceipt.VerifyReceipt m_OneVerifyReceipt;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1814;

			// Example: with m_OneVerifyReceipt null and m_OnePurchase set, the packet carries the
			// purchase's txid and receipt, plus m_OneProduct's id, price and startDate. It also
			// carries PurchaseState 2 and an empty DeveloperPayload.
			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"OrderID", m_OnePurchase != null ? m_OnePurchase.result.txid : string.Empty},
				{"ProductID", m_OneVerifyReceipt != null ? m_OneVerifyReceipt.product[0].product_id : m_OneProduct.id},
				{"PurchaseState", m_OneVerifyReceipt != null ? 0 : 2},
				{"DeveloperPayload", m_OneVerifyReceipt != null ? m_OneVerifyReceipt.product[0].tid : string.Empty},
				{"SignData", m_OnePurchase != null ? m_OnePurchase.result.receipt : string.Empty},
				{"Amount", m_OneVerifyReceipt != null ? m_OneVerifyReceipt.product[0].charge_amount : m_OneProduct.price},
				{"PurchaseTime", m_OneVerifyReceipt != null ? m_OneVerifyReceipt.product[0].log_time : m_OneProduct.startDate}
			};

			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			BuyOneInAppItemCBData cbData = new BuyOneInAppItemCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BuyItemResCode = JsonUtil.GetIntValue(dataDict, "BuyItemResCode");
			cbData.ProductId = m_OneVerifyReceipt != null ? m_OneVerifyReceipt.product[0].product_id : m_OneProduct.id;

			// These updates are applied whatever BuyItemResCode holds; the code still reaches the
			// caller in cbData.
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
			m_CallBack(cbData);
		}
	}
}

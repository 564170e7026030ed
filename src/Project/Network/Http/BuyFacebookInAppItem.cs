/*
 * Reports the purchase in m_PurchaseData, including its purchase token and signed request, under
 * header 1812. On success it hides the DiaDouble item and refreshes diamonds, VIP points and
 * resources, then invokes the callback with the purchase attached.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/BuyFacebookInAppItem")]
	public class BuyFacebookInAppItem : ProtocolBase
	{
		/// <summary>
		/// Must be non-null when MakeSendingPacket runs, since all six purchase values in the
		/// packet are read from it.
		/// </summary>
		public FBIapData.IPurchaseData m_PurchaseData;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1812;

			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"OrderID", m_PurchaseData.OrderID},
				{"PackageName", "com.example.game"},
				{"ProductID", m_PurchaseData.ProductID},
				{"PurchaseTime", m_PurchaseData.PurchaseTime},
				{"PurchaseToken", m_PurchaseData.PurchaseToken},
				{"SignedRequest", m_PurchaseData.SignedRequest},
				{"DeveloperPayload", m_PurchaseData.DeveloperPayload}
			};
			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			BuyFacebookInAppItemCBData cbData = new BuyFacebookInAppItemCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BuyItemResCode = JsonUtil.GetIntValue(dataDict, "BuyItemResCode");
			cbData.PurchaseData = m_PurchaseData;

			// Local state changes only on a zero BuyItemResCode.
			if (cbData.BuyItemResCode == 0)
			{
				// When no DiaDouble shop item exists, this returns null and only the balances are
				// refreshed.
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
			m_CallBack(cbData);
		}
	}
}

/*
 * Asks the server for an in-app purchase payload for one shop item and returns what it answers.
 * MakeSendingPacket sends the shop item ID, and ProcessResponse copies the payload string, diamond
 * count and item flag into the callback data without touching any local state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Project.Network.Http
{
	//============================================================================//
	// Title : InAppPayload
	// Desc. : client가 payload 요청
	//----------------------------------------------------------------------------//
	[AddComponentMenu("Project/Network/Http/Protocol/InAppPayload")]
	public class InAppPayload : ProtocolBase
	{
		/// <summary>
		/// 구매할 상품 ID
		/// </summary>
		public int									m_ItemID				= 0;

#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			// The header ID is assigned when the packet is built.
			m_HeaderID								= (int)EKProtocolID.InAppPurchasePayloadReq;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("ShopItemID", m_ItemID);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			InAppPayloadCBData tmpCBData			= new InAppPayloadCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			
			// These fields are read whatever ResCode is, so callers should check ResCode before
			// using the payload.
			tmpCBData.Payload						= JsonUtil.GetStringValue(dataDict, "InAppPayload");
			tmpCBData.BuyDiamondCount				= JsonUtil.GetIntValue(dataDict, "BuyDiamondCount");
			// Any BuyItemFlag above zero sets IsBuyItem.
			tmpCBData.IsBuyItem						= (JsonUtil.GetIntValue(dataDict, "BuyItemFlag") > 0);

			m_CallBack(tmpCBData);
		}
#endregion
	}
}

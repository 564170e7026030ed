/*
 * Polls the server for the overall kingdom action state and refreshes a wide set of local user and
 * territory data from one response. MakeSendingPacket sends only the protocol ID. ProcessResponse
 * reads the chat message block data first, and only when ResCode is zero. It then extracts
 * diamonds, special resources, reputation, kingdom actions, dispatch IDs, resources, arm units,
 * injured units, gained items, hero lists, trade gold and village counts on every response, in a
 * fixed order, before the caller's callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/KingdomActionCheck")]
	public class KingdomActionCheck : ActionProtocolBase
	{
	#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public KingdomActionCheck()
		{
		}
	#endregion public methods

	#region protected methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			// The header ID is assigned at packet build time; the packet carries nothing else.
			m_HeaderID								= (int)EKProtocolID.KingdomActionCheck;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			KingdomActionCheckCBData tmpCBData		= new KingdomActionCheckCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);	

			// The existing comment asks that the block data stay first; it is extracted only on a
			// zero ResCode.
			if (tmpCBData.ResCode == 0)
			{
				//====================================================================================================//
				// 꼭 대입 순서를 아래에 두어야 함
				//====================================================================================================//
				// 비난 정보 우선 처리
				DM.Inst.UserInfoData.ExtractChatMessageBlock(dataDict);
			}

			// Everything from here runs whatever ResCode is.
			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
			DM.Inst.UserInfoData.ExtractSpecialRes(dataDict);
			DM.Inst.UserInfoData.ExtractReputationData(dataDict);
			DM.Inst.UserInfoData.ExtractKingdomActionData(dataDict);
			DM.Inst.UserInfoData.ExtractDispatchingHiredIDData(dataDict);

			// Territory data is extracted after the user info data above, keeping the stated
			// order.
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
			DM.TerritoryDataExtractor.ExtractArmUnitData(dataDict);			
			DM.TerritoryDataExtractor.ExtractArmUnitInjuredData(dataDict);
			DM.TerritoryDataExtractor.ExtractHeroGainedItemDataList(dataDict);
			DM.TerritoryDataExtractor.ExtractTerritoryHeroList(dataDict);
			DM.TerritoryDataExtractor.ExtractDispatchHeroList(dataDict);
			DM.TerritoryDataExtractor.ExtractTotalTradeGoldCountData(dataDict);
			DM.TerritoryDataExtractor.ExtractKingdomVilCurrCountData(dataDict);
			
			// Runs after all extraction, so the caller sees the refreshed data.
			m_CallBack(tmpCBData);
		}
#endregion
	}
}

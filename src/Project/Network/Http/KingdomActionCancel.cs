/*
 * Cancels a kingdom action's withdraw order and, on success, refunds the action's carried
 * resources to the current territory. MakeSendingPacket sends the action ID. ProcessResponse
 * refreshes the diamond count, then, when ActionResCode is zero and the action started from the
 * current territory, adds the action's gold, food, wood and iron to the territory totals and fires
 * the resource callback. The kingdom action data is then re-extracted from the response and the
 * caller's callback gets both result codes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Project.Network.Http
{
	//============================================================================//
	// Title : KingdomActionCancel
	// Desc. : 왕국 출발 토벌대 철수 명령 취소
	//----------------------------------------------------------------------------//
	[AddComponentMenu("Project/Network/Http/Protocol/KingdomActionCancel")]
	public class KingdomActionCancel : ActionProtocolBase
	{
		/// <summary>
		/// 왕국 액션 ID
		/// </summary>
		public long											m_ActionID						= 0;
	
#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			m_HeaderID										= (int)EKProtocolID.KingdomActionCancel;

			Dictionary<string, System.Object> dataDic		= new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,				m_HeaderID);
			dataDic.Add("ActionID", m_ActionID);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			KingdomActionCancelCBData tmpCBData				= new KingdomActionCancelCBData();

			tmpCBData.ResCode								= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.ActionResCode							= JsonUtil.GetIntValue(dataDict, "ActionResCode");

			// The diamond count is refreshed before the result check, so it updates even on
			// failure.
			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

			if (tmpCBData.ActionResCode == 0)
			{
				// 2016-11-01 철수하기 전에 소모한 (전리품포함) 토벌대의 자원을 반환 처리함
				KingdomActionData.ActionData tmpActionData = DM.Inst.UserInfoData.KingdomActionData.GetActionData(m_ActionID);
				// Only actions that started from the current territory refund here; others leave
				// local totals unchanged.
				if(tmpActionData.StartLandData.IsCurrentTerritory == true)
				{
					TerritoryData tmpTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

					// The refund adds to the current totals, e.g. 500 gold held plus 120 gold on
					// the action leaves 620.
					tmpTerritoryData.GoldCount += tmpActionData.GoldCount;
					tmpTerritoryData.FoodCount += tmpActionData.FoodCount;
					tmpTerritoryData.WoodCount += tmpActionData.WoodCount;
					tmpTerritoryData.IronCount += tmpActionData.IronCount;

					// Notified once after all four counts change, so the display refreshes
					// together.
					if (tmpTerritoryData.ResCountUpdatedCallBack != null)
					{
						tmpTerritoryData.ResCountUpdatedCallBack();
					}
				}
			}

			// The refund above reads the action held locally, before this response's kingdom
			// action data is extracted.
			DM.Inst.UserInfoData.ExtractKingdomActionData(dataDict);

			m_CallBack(tmpCBData);
		}
#endregion
	}
}

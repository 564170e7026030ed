using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// Finishes troop drilling for one unit type at once.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/ImmediateDrill")]
	public class ImmediateDrill : ProtocolBase
	{
		/// <summary>
		/// 징모를 즉시 완료할 병사 타입 (GLEnum.EnumArmUnitType) 
		/// </summary>
		public int									m_UnitType				= 0;

		/// <summary>
		/// 시작 시간
		/// </summary>
		public DateTime								m_StartTime				= DateTime.MinValue;

		/// <summary>
		/// 즉시 완료 요청 시간
		/// </summary>
		public long									m_ReqTime				= 0;

#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			m_HeaderID								= (int)EKProtocolID.ImmediateDrill;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("UnitType", m_UnitType);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			ImmediateDrillCBData tmpCBData			= new ImmediateDrillCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.DrillResCode					= JsonUtil.GetIntValue(dataDict, "DrillResCode");

			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
			// Drill data is applied on every reply, before the success check.
			DM.TerritoryDataExtractor.ExtractArmUnitDrillData(m_UnitType, dataDict);

			if (tmpCBData.DrillResCode == 0)
			{
				// Timer reset and local completion happen only on success, in that order, with the
				// same unit type key as the request.
				DM.TerritoryDataExtractor.ResetNotifyTimer(GLEnum.CompleteType.ArmUnitDrill, m_UnitType, m_StartTime, m_ReqTime, dataDict);

				// 즉시 완료 처리
				TerritoryData tmpCurrTerritoryData	= DM.Inst.UserInfoData.CurrTerritoryData;
				tmpCurrTerritoryData.DoArmUnitDrillComplete(DM.Inst.GetArmUnitData(m_UnitType));

				// Raises the building status change so the drill building redraws after
				// completion.
				DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
			}

			m_CallBack(tmpCBData);
		}
#endregion
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// Finishes a building on one land at once, paid for with diamonds.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/ImmediateConstruction")]
	public class ImmediateConstruction : ProtocolBase
	{
		/// <summary>
		/// 건설을 완료할 땅 ID
		/// </summary>
		public GLEnum.TerritoryLandIndex			m_LandID				= GLEnum.TerritoryLandIndex.None;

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
			// m_StartTime and m_ReqTime are not sent; they are only used to reset the local
			// completion timer.
			m_HeaderID								= (int)EKProtocolID.ImmediateConst;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("LandID", (int)m_LandID);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			ImmediateConstructionCBData tmpCBData	= new ImmediateConstructionCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.ConstResCode					= JsonUtil.GetIntValue(dataDict, "ConstResCode");

			// Diamonds and land data are applied whatever the result, so local state follows the
			// server even on failure.
			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
			DM.TerritoryDataExtractor.ExtractLandData(m_LandID, dataDict);

			if(tmpCBData.ConstResCode == 0)
			{
				// The pending build notification is rescheduled or dropped before the completion
				// runs.
				DM.TerritoryDataExtractor.ResetNotifyTimer(GLEnum.CompleteType.Building, (int)m_LandID, m_StartTime, m_ReqTime, dataDict); 

				// callback + local 처리
				TerritoryData tmpCurrTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
				// Completion is done locally through DoBuildingComplete, which also fires its
				// callbacks.
				tmpCurrTerritoryData.DoBuildingComplete(tmpCurrTerritoryData.GetLandData(m_LandID));
			}

			m_CallBack(tmpCBData);
		}
#endregion
	}
}

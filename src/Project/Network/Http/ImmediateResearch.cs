using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// Finishes research for one tech type at once.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/ImmediateResearch")]
	public class ImmediateResearch : ProtocolBase
	{
		/// <summary>
		/// 연구를 즉시 완료할 연구 타입 (GLEnum.EnumTechType) 
		/// </summary>
		public int									m_TechType				= 0;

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
			m_HeaderID								= (int)EKProtocolID.ImmediateResearch;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("TechType", m_TechType);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			ImmediateResearchCBData tmpCBData		= new ImmediateResearchCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.ResearchResCode				= JsonUtil.GetIntValue(dataDict, "ResearchResCode");

			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
			// Research data is applied on every reply; the timer and completion below happen only
			// on success.
			DM.TerritoryDataExtractor.ExtractTechResearchData(m_TechType, dataDict);

			if(tmpCBData.ResearchResCode == 0)
			{
				// The same tech type key as the request, so the matching research notification is
				// reset.
				DM.TerritoryDataExtractor.ResetNotifyTimer(GLEnum.CompleteType.Research, m_TechType, m_StartTime, m_ReqTime, dataDict);

				// 즉시 완료 처리
				TerritoryData tmpCurrTerritoryData	= DM.Inst.UserInfoData.CurrTerritoryData;
				tmpCurrTerritoryData.DoResearchComplete(DM.Inst.GetTechData(m_TechType));

				DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
			}

			m_CallBack(tmpCBData);
		}
#endregion
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// Hires a hero as lord by hired ID, then updates the hero, resources and hiring line from the
	/// reply.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/HireLordHero")]
	public class HireLordHero : ProtocolBase
	{
		/// <summary>
		/// 영지 영웅 고용 해지할 Hired ID
		/// </summary>
		public long						m_HeroHiredID			= 0;

#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			m_HeaderID								= (int)EKProtocolID.HireLord;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("HiredID",					m_HeroHiredID);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			HireLordHeroCBData tmpCBData			= new HireLordHeroCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.HireLordResCode				= JsonUtil.GetIntValue(dataDict, "HireLordResCode");

			// Applied before the lookup below, so the hero data read next already reflects this
			// reply.
			DM.TerritoryDataExtractor.HireLordHero(m_HeroHiredID, dataDict);

			// 왕국 액션 영주 영웅에 업데이트 요청
			TerritoryHeroData tmpTerritoryHeroData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroData(m_HeroHiredID);
			if (tmpCBData.HireLordResCode == 0 && tmpTerritoryHeroData != null)
			{
				// 이 명령어는 고용시에만 사용하고 해지 불가 - 고용이 해지되면 추가가 불가능함
				DM.Inst.UserInfoData.KingdomActionData.UpdateKingdomLordHero(tmpTerritoryHeroData);
			}

			// Resources and the hiring line are read on every result, not only on success.
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
			DM.TerritoryDataExtractor.ExtractHiringHeroLineData(dataDict);

			m_CallBack(tmpCBData);
		}
#endregion
	}
}

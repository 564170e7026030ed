using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// Hires a temple hero by code ID, with m_HireType choosing how it is paid for.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/HireTempleHero")]
	public class HireTempleHero : ProtocolBase
	{
		/// <summary>
		/// 영지 영웅 고용할 Hero ID
		/// </summary>
		public int						m_HeroID				= 0;

		/// <summary>
		/// 영지 영웅 고용 타입 (0:보석/1:무료 숙박 시설/2:중립)
		/// </summary>
		public int						m_HireType				= 0;
		
#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			m_HeaderID								= (int)EKProtocolID.HireHero;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("HeroID",					m_HeroID);
			dataDic.Add("HireType",					m_HireType);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			HireTempleHeroCBData tmpCBData			= new HireTempleHeroCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.HireResCode					= JsonUtil.GetIntValue(dataDict, "HireResCode");
			
			if(tmpCBData.HireResCode == 0)
			{
				// Only type 0 adds the hero to the local hired list; the other types leave it out.
				if (m_HireType == 0)
				{
					// 2016-07-12 충성도 무료 영웅 사용은 고용 로컬에 추가되지 않음
					DM.TerritoryDataExtractor.HireTerritoryHero(m_HeroID, dataDict);
				}

				tmpCBData.HiredLogID				= JsonUtil.GetLongValue(dataDict, "HiredLogID");

				// Every successful hire, whatever the type, records the hero in the collection.
				DM.Inst.AddCollectedHero(m_HeroID);
			}

			// The temple list is refreshed even on failure, so the shown offers match the server.
			DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

			m_CallBack(tmpCBData);
		}
#endregion
	}
}

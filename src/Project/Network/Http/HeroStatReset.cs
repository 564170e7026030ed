/*
 * Requests a stat reset for one hired hero and copies the server's recalculated values back into
 * the local hero. MakeSendingPacket sends only the hired ID. On a zero StatResetResCode,
 * ProcessResponse overwrites the eight stat bonuses and the hit point of the matching hero in the
 * current territory, then reports the hired ID through the territory's stat reset callback.
 * Diamond and resource counts are refreshed from every response, and the caller's callback always
 * receives both result codes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/HeroStatReset")]
	public class HeroStatReset : ProtocolBase
	{
		/// <summary>
		/// 스텟 초기화할 영웅의 Hired ID
		/// </summary>
		public long						m_HeroHiredID			= 0;

#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			// The header ID is set when the packet is built, not in a constructor.
			m_HeaderID								= (int)EKProtocolID.HeroStatReset;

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
			HeroStatResetCBData tmpCBData			= new HeroStatResetCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.StatResetResCode				= JsonUtil.GetIntValue(dataDict, "StatResetResCode");

			// Hero stats are applied only for a zero StatResetResCode.
			if (tmpCBData.StatResetResCode == 0)
			{
				TerritoryData tmpCurrTerritoryData	= DM.Inst.UserInfoData.CurrTerritoryData;
				TerritoryHeroData tmpHeroData		= tmpCurrTerritoryData.GetHeroData(m_HeroHiredID);

				// A hired ID not in the current territory skips the stat copy and the stat reset
				// callback.
				if((tmpHeroData) != null)
				{
					// Each bonus is replaced outright with the server's value, not added to the
					// current one.
					tmpHeroData.StrengthPlus		= JsonUtil.GetIntValue(dataDict, "StrengthPlus");	
					tmpHeroData.IntelligencePlus	= JsonUtil.GetIntValue(dataDict, "IntelligencePlus");	
					tmpHeroData.DexterityPlus		= JsonUtil.GetIntValue(dataDict, "DexterityPlus");	
					tmpHeroData.ConditionPlus		= JsonUtil.GetIntValue(dataDict, "ConditionPlus");	
					tmpHeroData.CharmPlus			= JsonUtil.GetIntValue(dataDict, "CharmPlus");	
					tmpHeroData.LuckPlus			= JsonUtil.GetIntValue(dataDict, "LuckPlus");	
					tmpHeroData.LeadershipPlus		= JsonUtil.GetIntValue(dataDict, "LeadershipPlus");	
					tmpHeroData.StatesmanshipPlus	= JsonUtil.GetIntValue(dataDict, "StatesmanshipPlus");	
					// Hit point is taken from the server too, since changed stats can change it.
					tmpHeroData.HitPoint			= JsonUtil.GetIntValue(dataDict, "HitPoint");

					// Listeners get the hired ID so they can refresh just that hero.
					if(tmpCurrTerritoryData.HeroStatResetCallBack != null)
					{
						tmpCurrTerritoryData.HeroStatResetCallBack(m_HeroHiredID);
					}
				}				
			}

			// These run whatever the result code, so the diamond and resource totals follow the
			// server even when the reset fails.
			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

			m_CallBack(tmpCBData);
		}
#endregion
	}
}

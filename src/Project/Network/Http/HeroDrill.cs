/*
 * Requests a number of drills for one hired hero and copies the hero's new level, stat bonuses,
 * experience and hit points from the reply into the local hero data. Resources and the hiring hero
 * line are refreshed on every reply. The hero fields and the two hero callbacks are updated only
 * on success, and only when the hero is found locally.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HireLordHero")]
	public class HeroDrill : ProtocolBase
	{
		public long m_HeroHiredID;
		public int m_HeroDrillCount;
		
		public HeroDrill()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1275;
			Dictionary<string, object> packet = new Dictionary<string, object>() 
			{ 
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "HiredID", m_HeroHiredID },
				{ "HeroDrillCount", m_HeroDrillCount },
			};
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{			
			HeroDrillCBData cbData = new HeroDrillCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.DrillResCode = JsonUtil.GetIntValue(dataDict, "DrillResCode");
			
			// These calls run before the result check, so they apply even when DrillResCode is
			// nonzero.
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
			DM.TerritoryDataExtractor.ExtractHiringHeroLineData(dataDict);
			
			TerritoryData territoryData = null;
			if(cbData.DrillResCode == 0)
			{
				// UpdateHeroData
				territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
				
				TerritoryHeroData heroData = territoryData.GetHeroData(m_HeroHiredID);
				if(heroData != null)
				{
					// Each stat is overwritten with the server's absolute value rather than added
					// to the local one.
					heroData.Level = JsonUtil.GetIntValue(dataDict, "Level");
					heroData.StrengthPlus = JsonUtil.GetIntValue(dataDict, "StrengthPlus");
					heroData.IntelligencePlus = JsonUtil.GetIntValue(dataDict, "IntelligencePlus");
					heroData.DexterityPlus = JsonUtil.GetIntValue(dataDict, "DexterityPlus");
					heroData.ConditionPlus = JsonUtil.GetIntValue(dataDict, "ConditionPlus");
					heroData.CharmPlus = JsonUtil.GetIntValue(dataDict, "CharmPlus");
					heroData.LuckPlus = JsonUtil.GetIntValue(dataDict, "LuckPlus");
					heroData.LeadershipPlus = JsonUtil.GetIntValue(dataDict, "LeadershipPlus");
					heroData.StatesmanshipPlus = JsonUtil.GetIntValue(dataDict, "StatesmanshipPlus");
					heroData.ExpPoint = JsonUtil.GetLongValue(dataDict, "ExpPoint");
					heroData.HitPoint = JsonUtil.GetIntValue(dataDict, "HitPoint");
					
					
					if (territoryData.HeroDataUpdatedCallBack != null)
						territoryData.HeroDataUpdatedCallBack();
					
					// This callback receives the hired ID, so listeners can tell which hero was
					// drilled.
					if (territoryData.HeroDrillCountUpdatedCallBack != null)
						territoryData.HeroDrillCountUpdatedCallBack(m_HeroHiredID);	
				}
			}
			m_CallBack(cbData);
		}
	}
	
}

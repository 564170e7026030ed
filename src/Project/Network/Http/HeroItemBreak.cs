/*
 * Breaks items, optionally for a hired hero (none when the hired ID is -1), and applies the reply.
 * On success, the broken items are removed from the pending transfer data. On any result, hit
 * points, diamonds, special resources, storage and the hero's item list are refreshed. On success,
 * the enchant resources received are also collected into TakenResDict for the caller.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroItemBreak")]
	public class HeroItemBreak : ProtocolBase
	{
		
		public long m_HiredID;
		public int m_BreakType;
		/// <summary>
		/// Item gained IDs to break. They are sent as-is and are enumerated locally only when
		/// BreakResCode is 0.
		/// </summary>
		public List<long> m_ItemGainedIDList;
		
		public HeroItemBreak()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 3004;
			Dictionary<string, object> packet = new Dictionary<string, object>() 
			{ 
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "HiredID", m_HiredID },
				{ "BreakType", m_BreakType },
				{ "ItemGainedIDList", m_ItemGainedIDList },
			};
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{			
			HeroItemBreakCBData cbData = new HeroItemBreakCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BreakResCode = JsonUtil.GetIntValue(dataDict, "BreakResCode");
			
			UserInfoData userInfoData = DM.Inst.UserInfoData;
			TerritoryData territoryData = userInfoData.CurrTerritoryData;
			
			TerritoryHeroData territoryHeroData = territoryData.GetHeroData(m_HiredID);
			
			if(cbData.BreakResCode == 0)
			{
				foreach(long itemGainedID in m_ItemGainedIDList)
				{
					territoryData.RemoveHeroTransItemData(itemGainedID);
				}
			}

			// Both checks are needed: -1 stands for no hero, and GetHeroData can return null for
			// an ID not held locally.
			if(m_HiredID != -1 && territoryHeroData != null)
			{
				territoryHeroData.HitPoint = JsonUtil.GetIntValue(dataDict, "HitPoint");
			}
			
			userInfoData.ExtractDiaCount(dataDict);
			userInfoData.ExtractSpecialRes(dataDict);
			
			DM.TerritoryDataExtractor.ExtractTerritoryStorageDataList(dataDict);
			// territoryHeroData may be null here; it is passed on exactly as it was found.
			DM.TerritoryDataExtractor.ExtractUpdateHeroItemDataList(territoryHeroData, dataDict);
			
			if(cbData.BreakResCode == 0)
			{
				cbData.TakenResDict = new Dictionary<GLEnum.ItemEnchantResourceType, int>();
				
				// Only counts above zero are added. For example, TakenFireCount 3 with every other
				// count 0 gives a dictionary holding just Fire→3. If nothing was taken, the
				// dictionary is empty but not null.
				int resCount = 0;
				resCount = JsonUtil.GetIntValue(dataDict, "TakenFireCount");
				if(resCount > 0)
				{
					cbData.TakenResDict.Add(GLEnum.ItemEnchantResourceType.Fire, resCount);
				}
				
				resCount = JsonUtil.GetIntValue(dataDict, "TakenLightCount");
				if(resCount > 0)
				{
					cbData.TakenResDict.Add(GLEnum.ItemEnchantResourceType.Light, resCount);
				}
				
				resCount = JsonUtil.GetIntValue(dataDict, "TakenWaterCount");
				if(resCount > 0)
				{
					cbData.TakenResDict.Add(GLEnum.ItemEnchantResourceType.Water, resCount);
				}
				
				resCount = JsonUtil.GetIntValue(dataDict, "TakenWindCount");
				if(resCount > 0)
				{
					cbData.TakenResDict.Add(GLEnum.ItemEnchantResourceType.Wind, resCount);
				}
				
				resCount = JsonUtil.GetIntValue(dataDict, "TakenEarthCount");
				if(resCount > 0)
				{
					cbData.TakenResDict.Add(GLEnum.ItemEnchantResourceType.Earth, resCount);
				}
				
				resCount = JsonUtil.GetIntValue(dataDict, "TakenDiamondCount");
				if(resCount > 0)
				{
					cbData.TakenResDict.Add(GLEnum.ItemEnchantResourceType.Diamond, resCount);
				}
			}
			
			if(territoryData.HeroItemDataUpdatedCallBack != null)
			{
				territoryData.HeroItemDataUpdatedCallBack();
			}
			
			m_CallBack(cbData);
	    }
    }
	
}

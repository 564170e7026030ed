/*
 * Enchants one gained item, optionally for a hired hero. It copies the new EnchantValue, hit
 * points, diamonds and special resources from the reply into local data, then fires the item
 * callback and m_CallBack.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroItemEnchant")]
	public class HeroItemEnchant : ProtocolBase
	{
		
		public long m_HiredID;
		public int m_EnchantType;
		public long m_ItemGainedID;
		
		public HeroItemEnchant()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 3003;
			Dictionary<string, object> packet = new Dictionary<string, object>() 
			{ 
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "HiredID", m_HiredID },
				{ "EnchantType", m_EnchantType },
				{ "ItemGainedID", m_ItemGainedID },
			};
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{			
			HeroItemEnchantCBData cbData = new HeroItemEnchantCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.EnchantResCode = JsonUtil.GetIntValue(dataDict, "EnchantResCode");
			
			UserInfoData userInfoData = DM.Inst.UserInfoData;
			TerritoryData territoryData = userInfoData.CurrTerritoryData;
			
			TerritoryHeroData territoryHeroData = territoryData.GetHeroData(m_HiredID);
			// -1 stands for no hero, and the null check covers a hero that is not held locally.
			if(m_HiredID != -1 && territoryHeroData != null)
			{
				territoryHeroData.HitPoint = JsonUtil.GetIntValue(dataDict, "HitPoint");
			}

			// This runs whatever EnchantResCode is, so the server's EnchantValue replaces the
			// local one even on failure. Items not found locally are skipped.
			TerritoryData.ItemGainedData itemGainedData = DM.Inst.UserInfoData.CurrTerritoryData.GetItemGainedData(m_ItemGainedID);
			if(itemGainedData != null)
			{
				itemGainedData.EnchantValue = JsonUtil.GetIntValue(dataDict, "EnchantValue");
			}
			
			userInfoData.ExtractDiaCount(dataDict);
			userInfoData.ExtractSpecialRes(dataDict);
			
			if(territoryData.HeroItemDataUpdatedCallBack != null)
			{
				territoryData.HeroItemDataUpdatedCallBack();
			}
			
			m_CallBack(cbData);
	    }
    }
	
}

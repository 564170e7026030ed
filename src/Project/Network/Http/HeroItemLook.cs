/*
 * Marks the listed gained items as seen. Only when ResCode is 0 does it update the territory's
 * new-item state and item UI data and fire the item callback. m_CallBack always gets the common
 * result.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroItemLook")]
	public class HeroItemLook : ProtocolBase
	{
		public List<long> m_ItemGainedIDList;
		
		public HeroItemLook()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 3005;
			Dictionary<string, object> packet = new Dictionary<string, object>() 
			{ 
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "ItemGainedIDList", m_ItemGainedIDList },
			};
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{			
			CommonCBData cbData = new CommonCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

			if(cbData.ResCode == 0)
			{
				TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
				territoryData.LookedNewItemList(m_ItemGainedIDList);
				// Runs after LookedNewItemList, so the UI data is rebuilt from the updated list.
				territoryData.SetNewHeroItemUIData();
				
				if(territoryData.HeroItemDataUpdatedCallBack != null)
				{
					territoryData.HeroItemDataUpdatedCallBack();
				}
			}
			
			m_CallBack(cbData);
	    }
    }
	
}

/*
 * Asks the server to deploy a hired hero to a territory land slot, or to clear that slot when the
 * hired ID is -1, and applies the reply to the current territory data. MakeSendingPacket sends the
 * land and hired IDs. ProcessResponse refreshes resources, updates the land's hero on success,
 * fires the territory's change callbacks and then passes the result to m_CallBack.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroBuildingDeploy")]
	public class HeroBuildingDeploy : ProtocolBase
	{
		public GLEnum.TerritoryLandIndex m_LandID;
		
		public long m_HiredID;
		
		public HeroBuildingDeploy()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 3020;
			
			Dictionary<string, object> packet = new Dictionary<string, object>() 
			{ 
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "LandID", (int)m_LandID },
				{ "HiredID", m_HiredID },
			};
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			HeroBuildingDeployCBData cbData = new HeroBuildingDeployCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.DeployResCode = JsonUtil.GetIntValue(dataDict, "DeployResCode");
			
			// Resources are refreshed before the result code is checked, so they update even when
			// the deploy fails.
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
			
			TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
			if(cbData.DeployResCode == 0)
			{
				DM.TerritoryDataExtractor.ExtractHiringHeroLineData(dataDict);
				
				// -1 means undeploy: the land's hero entry is removed and no DeployTime is read.
				if(m_HiredID == -1)
				{
					territoryData.RemoveHeroLandData(m_LandID);
				}
				else
				{
					cbData.DeployTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "DeployTime"));
					territoryData.SetHeroLandData(m_LandID, m_HiredID, cbData.DeployTime);
					
					// Once the hero is placed on the land, its troops are released and troop-count
					// listeners are notified.
					territoryData.ReleaseTotalArmUnitFromHero(m_HiredID);
					if(territoryData.ArmUnitCountUpdatedCallBack != null)
					{
						territoryData.ArmUnitCountUpdatedCallBack();
					}
				}
			}
			

			// These three callbacks fire whatever DeployResCode was, each only if a listener is
			// set.
			if (territoryData.HeroDeployBuildingUpdateCallBack != null)
				territoryData.HeroDeployBuildingUpdateCallBack();
			if (territoryData.TerritoryBuildingStatusChangedCallBack != null)
				territoryData.TerritoryBuildingStatusChangedCallBack();

			if (territoryData.HeroDataUpdatedCallBack != null)
				territoryData.HeroDataUpdatedCallBack();

			m_CallBack(cbData);
		}
	}
	
}

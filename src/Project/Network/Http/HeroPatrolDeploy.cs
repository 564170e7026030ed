/*
 * Sends a patrol deploy or withdraw request for a list of heroes and syncs the current territory
 * from the reply. MakeSendingPacket turns the deploy flag into 1 or 0 and copies the hired IDs
 * into a plain object list. On a zero DeployResCode, ProcessResponse reads the patrol state from
 * the response and, for a deploy only, releases the heroes' arm units locally. It then fires the
 * building and hero-data update callbacks before handing the result codes to the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/HeroPatrolDeploy")]
	public class HeroPatrolDeploy : ProtocolBase
	{
		/// <summary>
		/// 순찰 배치 여부
		/// </summary>
		public bool						m_IsDeploy			= false;		

		/// <summary>
		/// 영웅 Hired ID List
		/// </summary>
		public List<long>				m_HiredIDList		= null;

#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			m_HeaderID								= (int)EKProtocolID.HeroPatrolDeploy;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			// The flag is sent as an integer, 1 for deploy and 0 for withdraw.
			dataDic.Add("DeployFlag",				m_IsDeploy ? 1 : 0);

			// HiredIDList
			List<System.Object> tmpData				= new List<object>();
			// A null ID list is sent as an empty list rather than being left out of the packet.
			if(m_HiredIDList != null)
			{
				foreach(long each in m_HiredIDList)
					tmpData.Add(each);				
			}
			dataDic.Add("HeroHiredIDList",			tmpData );

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			HeroPatrolDeployCBData tmpCBData		= new HeroPatrolDeployCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.DeployResCode					= JsonUtil.GetIntValue(dataDict, "DeployResCode");

			// Territory state is only touched when the server reports success; the caller's
			// callback runs either way.
			if (tmpCBData.DeployResCode == 0)
			{
				TerritoryData tmpCurrTerritoryData	= DM.Inst.UserInfoData.CurrTerritoryData;

				// IsPatrolDepoly 정보 추출함
				TerritoryDataSerializer.JsonDeserializeHeroPatrolData(dataDict, tmpCurrTerritoryData);

				// Only deploying releases arm units, and this happens on the client rather than
				// from response data; withdrawing restores nothing here.
				if (m_IsDeploy == true)
				{
					// 병사 배치는 Local에서 처리
					tmpCurrTerritoryData.ReleaseTotalArmUnitFromHero(m_HiredIDList);
				}

				// Both listeners are notified after the patrol data and arm units are updated, so
				// they see the new state.
				if (tmpCurrTerritoryData.HeroDeployBuildingUpdateCallBack != null)
				{
					tmpCurrTerritoryData.HeroDeployBuildingUpdateCallBack();
				}

				if (tmpCurrTerritoryData.HeroDataUpdatedCallBack != null)
				{
					tmpCurrTerritoryData.HeroDataUpdatedCallBack();
				}
			}

			m_CallBack(tmpCBData);
		}
#endregion
	}
}

/*
 * Moves a hero into the training ground, or clears it, and mirrors the result in the current
 * territory. MakeSendingPacket sends only the hired ID, where -1 is handled as "no hero" in
 * ProcessResponse. On a zero DeployResCode the territory's training hero and deploy time are
 * replaced; for a real hero its arm units are released on the client and the arm unit count
 * callback fires. The building, building-status and hero-data callbacks then fire on every
 * response before the caller's callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/HeroTrainingDeploy")]
	public class HeroTrainingDeploy : ProtocolBase
	{
		/// <summary>
		/// 훈련장 배치하기 전 Hired ID
		/// </summary>
		public long						m_HiredID			= -1;

#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			m_HeaderID								= (int)EKProtocolID.HeroTrainingDeploy;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("HiredID",					m_HiredID);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			HeroTrainingDeployCBData tmpCBData		= new HeroTrainingDeployCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.DeployResCode					= JsonUtil.GetIntValue(dataDict, "DeployResCode");

			TerritoryData tmpCurrTerritoryData		= DM.Inst.UserInfoData.CurrTerritoryData;

			// Training state is changed only on a zero DeployResCode.
			if (tmpCBData.DeployResCode == 0)
			{
				// The stored training ID is overwritten even when it is -1; for example a request
				// with -1 stores -1 and skips the arm unit release below.
				tmpCurrTerritoryData.TrainingHiredID = m_HiredID;
				// DeployTime comes as a string and is parsed by the time manager into the
				// territory's deploy time.
				tmpCurrTerritoryData.TrainingDeployTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "DeployTime"));

				// 훈련장 배치라면 무조건 클라이언트에서 처리
				if (m_HiredID != -1)
				{
					// Releasing the hero's arm units is done locally, not from response data.
					tmpCurrTerritoryData.ReleaseTotalArmUnitFromHero(m_HiredID);

					// 총 병사수 글자 처리를 위해서 call back함
					if(tmpCurrTerritoryData.ArmUnitCountUpdatedCallBack != null)
					{
						// Fired so the total arm unit count display refreshes after the release.
						tmpCurrTerritoryData.ArmUnitCountUpdatedCallBack();
					}
				}				
			}

			// These three callbacks fire even when the deploy failed, so UI reloads from unchanged
			// data in that case.
			if (tmpCurrTerritoryData.HeroDeployBuildingUpdateCallBack != null)
			{
				tmpCurrTerritoryData.HeroDeployBuildingUpdateCallBack();
			}

			if (tmpCurrTerritoryData.TerritoryBuildingStatusChangedCallBack != null)
			{
				tmpCurrTerritoryData.TerritoryBuildingStatusChangedCallBack();
			}

			if (tmpCurrTerritoryData.HeroDataUpdatedCallBack != null)
			{
				tmpCurrTerritoryData.HeroDataUpdatedCallBack();
			}

			m_CallBack(tmpCBData);
		}
#endregion
	}
}

/*
 * Cancels the construction on one territory land under header 1213. The building name is captured
 * while the packet is built, before response data replaces the land. Land and resource data are
 * applied from every response. On CancelResCode 0, the hero hiring line and notify timer are
 * refreshed, the land is removed when the returned BuildingLevel is 0, and a localized message
 * names the captured building.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/CancelConstruction")]
	public class CancelConstruction : ProtocolBase
	{
		public GLEnum.TerritoryLandIndex m_LandID;
		public System.DateTime m_StartTime;
		public long m_ReqTime;
		/// <summary>
		/// Set only by MakeSendingPacket, so ProcessResponse shows the name the land held when the
		/// request was built.
		/// </summary>
		private string m_buildingName;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1213;

			Dictionary<string, object> retVal = new Dictionary<string, object>();
			retVal.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
			retVal.Add("LandID", (int)m_LandID);

			TerritoryData territory = DM.Inst.UserInfoData.CurrTerritoryData;
			TerritoryData.LandData targetLand = territory.GetLandData(m_LandID);
			// If the land is missing, the name keeps its earlier value; string.Format renders a
			// null name as empty text.
			if (targetLand != null)
			{
				m_buildingName = targetLand.Building != null ? targetLand.Building.Name : string.Empty;
			}

			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			CancelConstructionCBData cbData = new CancelConstructionCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.CancelResCode = JsonUtil.GetIntValue(dataDict, "CancelResCode");

			DM.TerritoryDataExtractor.ExtractLandData(m_LandID, dataDict);
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

			if (cbData.CancelResCode == 0)
			{
				DM.TerritoryDataExtractor.ExtractHiringHeroLineData(dataDict);
				DM.TerritoryDataExtractor.ResetNotifyTimer(GLEnum.CompleteType.Building, (int)m_LandID, m_StartTime, m_ReqTime, dataDict);
				DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();

				int nextLevel = JsonUtil.GetIntValue(dataDict, "BuildingLevel");
				// A returned BuildingLevel of 0 removes the land entry that ExtractLandData has
				// just updated; any other level keeps it.
				if (nextLevel == 0)
				{
					DM.TerritoryDataExtractor.RemoveLandData(m_LandID);
				}

				GL.Inst.ShowInstantMessage(
					string.Format(
						GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BuildingCancelComplete),
						m_buildingName));
			}
			m_CallBack(cbData);
		}
	}
}

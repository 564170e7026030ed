/*
 * Cancels research of one technology under header 1223. Research and resource data are applied
 * from every response. On CancelResCode 0, the hero hiring line is refreshed, the research notify
 * timer matched by m_StartTime and m_ReqTime is reset, and building status is flagged as changed.
 * If the technology exists locally, a localized message with its name is also shown.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/CancelResearch")]
	public class CancelTechResearch : ProtocolBase
	{
		public int m_TechType;
		/// <summary>
		/// Used only locally: passed with m_ReqTime to ResetNotifyTimer, and neither is sent.
		/// </summary>
		public System.DateTime m_StartTime;
		public long m_ReqTime;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1223;

			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"TechType", m_TechType}
			};

			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			CancelTechResearchCBData cbData = new CancelTechResearchCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.CancelResCode = JsonUtil.GetIntValue(dataDict, "CancelResCode");

			DM.TerritoryDataExtractor.ExtractTechResearchData(m_TechType, dataDict);
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

			if (cbData.CancelResCode == 0)
			{
				DM.TerritoryDataExtractor.ExtractHiringHeroLineData(dataDict);
				DM.TerritoryDataExtractor.ResetNotifyTimer(GLEnum.CompleteType.Research, m_TechType, m_StartTime, m_ReqTime, dataDict);
				DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();

				TechnologyData techData = DM.Inst.GetTechData(m_TechType);
				// An unknown tech type skips only the message; all updates above still run.
				if (techData != null)
				{
					GL.Inst.ShowInstantMessage(
						string.Format(
							GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ResearchCancelComplete),
							techData.Name));
				}
			}
			m_CallBack(cbData);
		}
	}
}

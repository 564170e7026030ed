/*
 * Cancels army unit drilling for one unit type under header 1234. The unit's drill data is
 * extracted from every response. On CancelResCode 0, the notify timer matched by m_StartTime and
 * m_ReqTime is reset, building status is flagged as changed, and a localized message naming the
 * unit is shown.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/CancelArmUnitDrill")]
	public class CancelArmUnitDrill : ProtocolBase
	{
		public int m_UnitType;
		/// <summary>
		/// Not sent to the server. Together with m_ReqTime, it is passed to ResetNotifyTimer to
		/// pick the timer to reset.
		/// </summary>
		public System.DateTime m_StartTime;
		public long m_ReqTime;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1234;

			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"UnitType", m_UnitType}
			};

			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			CancelArmUnitDrillCBData cbData = new CancelArmUnitDrillCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.CancelResCode = JsonUtil.GetIntValue(dataDict, "CancelResCode");

			// Runs before the result check, so local drill data follows the response even for a
			// refused cancel.
			DM.TerritoryDataExtractor.ExtractCancelArmUnitDrillData(m_UnitType, dataDict);

			if (cbData.CancelResCode == 0)
			{
				DM.TerritoryDataExtractor.ResetNotifyTimer(GLEnum.CompleteType.ArmUnitDrill, m_UnitType, m_StartTime, m_ReqTime, dataDict);
				DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();

				ArmUnitData unitData = DM.Inst.GetArmUnitData(m_UnitType);
				// The unit name is looked up locally by m_UnitType and inserted into the localized
				// format string.
				GL.Inst.ShowInstantMessage(
					string.Format(
						GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ArmUnitDrillCancelComplete),
						unitData.Name));
			}
			m_CallBack(cbData);
		}
	}
}

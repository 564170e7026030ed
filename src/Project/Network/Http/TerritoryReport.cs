/*
 * Requests header 1284 with no arguments. The reply's report update times, and then the report
 * data, are deserialised into the territory that is current when the reply arrives. After that
 * m_CallBack runs with ResCode only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Report counts of the current territory (presents, deploy and patrol reports).
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryReport")]
    public class TerritoryReport : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1284;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryReportCBData cbData = new TerritoryReportCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // Read once, so both deserialise calls write into the same territory.
            TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
            TerritoryDataSerializer.JsonDeserializeReportUpdateTimeData(dataDict, territoryData);
            TerritoryDataSerializer.JsonDeserializeReportData(dataDict, territoryData);

            m_CallBack(cbData);
        }
    }
}

/*
 * Sends header 1241 with m_TechType. The reply first updates that technology's research data,
 * keyed by the field rather than by a reply value, and then the resources in
 * DM.TerritoryDataExtractor. After that m_CallBack runs with ResCode only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// One technology research of the current territory, asked when it should have finished.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryTechInfo")]
    public class TerritoryTechInfo : ProtocolBase {
        public int m_TechType;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1241;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "TechType", m_TechType }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryTechInfoCBData cbData = new TerritoryTechInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractTechResearchData(m_TechType, dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            m_CallBack(cbData);
        }
    }
}

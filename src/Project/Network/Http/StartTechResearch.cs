/*
 * Sends protocol 1221 with a tech type, and returns ResearchResCode and KingdomSettleMaxCount. The
 * research data for m_TechType and the resource data are extracted from every reply. When
 * ResearchResCode is 0, the hiring hero line data is also extracted and
 * TerritoryBuildingStatusChanged is called. The callback runs after all extraction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Starts researching a technology in the current territory.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/StartTechResearch")]
    public class StartTechResearch : ProtocolBase {
        public int m_TechType;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1221;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "TechType", m_TechType }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            StartTechResearchCBData cbData = new StartTechResearchCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ResearchResCode = JsonUtil.GetIntValue(dataDict, "ResearchResCode");
            // Read whatever the result is, so handlers receive it even when the research fails.
            cbData.KingdomSettleMaxCount = JsonUtil.GetIntValue(dataDict, "KingdomSettleMaxCount");

            // Research and resources are applied whatever the result (code 5 means the research already runs).
            DM.TerritoryDataExtractor.ExtractTechResearchData(m_TechType, dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            // Code 5 goes through the same path as any other failure; only 0 runs these extra
            // updates.
            if (cbData.ResearchResCode == 0) {
                DM.TerritoryDataExtractor.ExtractHiringHeroLineData(dataDict);
                // Called after the hiring hero line extraction, once the reply's data has been
                // applied.
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
            }

            m_CallBack(cbData);
        }
    }
}

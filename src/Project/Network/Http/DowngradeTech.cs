/*
 * Lowers a technology's level, extracting tech research data and resources from every reply. On a
 * zero DowngradeResCode it also refreshes hiring hero lines, signals a building status change and
 * completes the level-down on the current territory.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/DowngradeTech")]
    public class DowngradeTech : ProtocolBase {
        public int m_TechType;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1224;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "TechType", m_TechType }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            DowngradeTechCBData returnData = new DowngradeTechCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.DowngradeResCode = JsonUtil.GetIntValue(dataDict, "DowngradeResCode");

            // This runs before the result check, so the research state for m_TechType follows the
            // server whether or not the downgrade succeeded.
            DM.TerritoryDataExtractor.ExtractTechResearchData(m_TechType, dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            if (returnData.DowngradeResCode == 0) {
                DM.TerritoryDataExtractor.ExtractHiringHeroLineData(dataDict);
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();

                // The tech data is looked up by type after the extractions, so
                // DoLevelDownTechComplete works on the refreshed territory data.
                TechnologyData techData = DM.Inst.GetTechData(m_TechType);
                TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
                territoryData.DoLevelDownTechComplete(techData);
            }
            
            m_CallBack(returnData);
        }
    }
}

/*
 * Sends header 1240 with m_LandID as an int. The reply first updates that land's data, keyed by
 * the field and not by a reply value, and then the resources in DM.TerritoryDataExtractor. After
 * that m_CallBack runs with ResCode only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// One land of the current territory, asked when its construction should have finished.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryLandInfo")]
    public class TerritoryLandInfo : ProtocolBase {
        public GLEnum.TerritoryLandIndex m_LandID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1240;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "LandID", (int)m_LandID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryLandInfoCBData cbData = new TerritoryLandInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractLandData(m_LandID, dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            m_CallBack(cbData);
        }
    }
}

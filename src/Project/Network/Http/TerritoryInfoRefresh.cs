/*
 * Sends header 1202 with the TerritoryID of currTerritoryData, which must be set before the packet
 * is built. The reply's resources are extracted through DM.TerritoryDataExtractor, and the
 * callback gets only ResCode.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Refreshes the resources of the territory that was current when the request was made.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryInfoRefresh")]
    public class TerritoryInfoRefresh : ProtocolBase {
        /// <summary>
        /// Only its TerritoryID is read, while the packet is built; a null value throws a
        /// NullReferenceException there.
        /// </summary>
        public TerritoryData currTerritoryData;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1202;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "TerritoryID", currTerritoryData.TerritoryID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryInfoRefreshCBData cbData = new TerritoryInfoRefreshCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            m_CallBack(cbData);
        }
    }
}

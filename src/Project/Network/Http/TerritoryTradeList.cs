/*
 * Requests header 1281 with no arguments. The reply's neighbour trade list, and then its
 * resources, are extracted into DM.TerritoryDataExtractor before m_CallBack runs with ResCode
 * only. TerritoryNeighborList uses the same trade extraction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Trades of the current territory, asked when one should have arrived.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryTradeList")]
    public class TerritoryTradeList : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1281;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryTradeListCBData cbData = new TerritoryTradeListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractNeighborTradeDataList(dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            m_CallBack(cbData);
        }
    }
}

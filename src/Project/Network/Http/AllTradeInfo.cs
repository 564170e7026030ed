/*
 * Sends only protocol id 1209 and copies the result code and the two counts from the reply into
 * the callback data. It does not store anything else.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Counts for the all-trade popup: the user's territories and the trade units that can be moved.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/AllTradeInfo")]
    public class AllTradeInfo : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1209;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            AllTradeInfoCBData cbData = new AllTradeInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.TerritoryTotalCount = JsonUtil.GetIntValue(dataDict, "TerritoryTotalCount");
            cbData.AllTradeCount = JsonUtil.GetIntValue(dataDict, "AllTradeCount");

            m_CallBack(cbData);
        }
    }
}

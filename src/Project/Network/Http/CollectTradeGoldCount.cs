/*
 * Collects an amount of trade gold and echoes the requested amount back in CollectGoldCount.
 * Resources and the total trade gold count are refreshed from every reply, but a building status
 * change is signalled only on success.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/CollectTradeGoldCount")]
    public class CollectTradeGoldCount : ProtocolBase {
        public long m_TradeGoldCount;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1297;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "TradeGoldCount", m_TradeGoldCount }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            CollectTradeGoldCountCBData returnData = new CollectTradeGoldCountCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.CollectResCode = JsonUtil.GetIntValue(dataDict, "CollectResCode");

            // The echoed amount is the one that was sent, not a value from the reply, so it is
            // filled in even when collection fails.
            returnData.CollectGoldCount = m_TradeGoldCount;

            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.TerritoryDataExtractor.ExtractTotalTradeGoldCountData(dataDict);

            // TerritoryBuildingStatusChanged runs after both extractions, so it fires only once
            // the new resource and trade gold values are in place.
            if (returnData.CollectResCode == 0) {
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
            }

            m_CallBack(returnData);
        }
    }
}

/*
 * Requests header 1283 with no arguments. The reply's list of items in use is extracted into
 * DM.TerritoryDataExtractor before m_CallBack runs, so the callback, which gets only ResCode, sees
 * the updated items.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Items in use in the current territory, asked when one should have run out.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryItemUsingList")]
    public class TerritoryItemUsingList : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1283;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryItemUsingListCBData cbData = new TerritoryItemUsingListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractItemUsingDataList(dataDict);

            m_CallBack(cbData);
        }
    }
}

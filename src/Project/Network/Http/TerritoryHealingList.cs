/*
 * Requests header 1248 with no arguments. The hero healing list is extracted into
 * DM.TerritoryDataExtractor before m_CallBack runs, so the callback, which gets only ResCode,
 * already sees the updated healings. TerritoryHeroListAll extracts the same list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Hero healings of the current territory, asked when one should have finished.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryHealingList")]
    public class TerritoryHealingList : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1248;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryHealingListCBData cbData = new TerritoryHealingListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractHeroHealingDataList(dataDict);

            m_CallBack(cbData);
        }
    }
}

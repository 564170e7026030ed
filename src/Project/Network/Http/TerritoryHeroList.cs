/*
 * Requests header 1244 with no arguments. The deployed hero list is extracted into
 * DM.TerritoryDataExtractor before m_CallBack runs with ResCode only. TerritoryHeroListAll runs
 * the same extraction together with the dispatched and healing heroes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Heroes deployed in the current territory.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryHeroList")]
    public class TerritoryHeroList : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1244;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryHeroListCBData cbData = new TerritoryHeroListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractTerritoryHeroList(dataDict);

            m_CallBack(cbData);
        }
    }
}

/*
 * Requests header 1245 with no arguments. The dispatched hero list in the reply is extracted into
 * DM.TerritoryDataExtractor before m_CallBack runs, and the callback data carries only ResCode.
 * TerritoryHeroListAll extracts the same list together with the deployed and healing heroes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Heroes dispatched from the current territory.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryDispatchList")]
    public class TerritoryDispatchList : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1245;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryDispatchListCBData cbData = new TerritoryDispatchListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractDispatchHeroList(dataDict);

            m_CallBack(cbData);
        }
    }
}

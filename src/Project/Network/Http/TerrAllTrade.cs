/*
 * Sends header 1282 with no arguments. The reply's ResCode and AllTradeResCode go to the callback.
 * Before m_CallBack runs, the diamond count, the resources and the total trade gold are extracted
 * into DM, so the callback sees the updated values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Moves the trade goods of every territory of the user at once.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerrAllTrade")]
    public class TerrAllTrade : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1282;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerrAllTradeCBData cbData = new TerrAllTradeCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.AllTradeResCode = JsonUtil.GetIntValue(dataDict, "AllTradeResCode");

            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.TerritoryDataExtractor.ExtractTotalTradeGoldCountData(dataDict);

            m_CallBack(cbData);
        }
    }
}

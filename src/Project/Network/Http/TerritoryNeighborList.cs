/*
 * Requests header 1280 with no arguments and rebuilds the current territory's neighbour lands from
 * the reply. The neighbour list is cleared first, so neighbours missing from the reply are
 * dropped, and then each NeighborList entry is deserialised and added in reply order. The
 * neighbour trade list is extracted next. Only after both does NeighborDataUpdatedCallBack fire,
 * so listeners see lands and trades together; m_CallBack runs last with ResCode.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Neighbour territories of the current territory, with the trades running between them.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryNeighborList")]
    public class TerritoryNeighborList : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1280;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryNeighborListCBData cbData = new TerritoryNeighborListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // Taken once, when the reply arrives; the whole reply goes to the territory that is
            // current at that moment.
            TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
            territoryData.ClearNeighborKLandData();

            foreach (Dictionary<string, object> neighborDict in JsonUtil.GetListValue(dataDict, "NeighborList")) {
                territoryData.AddNeighborKLandData(KingdomDataSerializer.DoJsonDeserializeNeighborKingdomLandData(neighborDict, true));
            }

            DM.TerritoryDataExtractor.ExtractNeighborTradeDataList(dataDict);

            // The trade lists (diplomacy, trading post) rebuild their rows from this callback.
            if (territoryData.NeighborDataUpdatedCallBack != null) {
                territoryData.NeighborDataUpdatedCallBack();
            }

            m_CallBack(cbData);
        }
    }
}

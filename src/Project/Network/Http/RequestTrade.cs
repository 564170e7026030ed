/*
 * Sends a trade request to the territory with ID m_ReceivingTerritoryID and applies the reply.
 * Neighbor trade data and resources are extracted from every response, whatever the trade code.
 * Only a SUCCESS code also reads the preference points, recalculates the total trade gold and
 * signals a building status change. After that, m_CallBack receives both result codes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/RequestTrade")]
    public class RequestTrade : ProtocolBase {

        public long m_ReceivingTerritoryID = 0;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_REQUEST_TRADE;        
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"RTerritoryID", this.m_ReceivingTerritoryID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            RequestTradeCBData out_CBData = new RequestTradeCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //TRADE_RESULT_CODE
            out_CBData.TradeResCode = Project.JsonUtil.GetIntValue(dataDict, "TradeResCode");

            // The neighbor trade list and resources are extracted before the success check, so a
            // failed trade still refreshes them.
            TerritoryDataExtractor t_Extractor = DM.TerritoryDataExtractor;
            t_Extractor.ExtractNeighborTradeDataList(dataDict);
            t_Extractor.ExtractResourceData(dataDict);

            if(out_CBData.TradeResCode == (int)TRADE_RESULT_CODE.SUCCESS) {
                out_CBData.TradePreferPoint = Project.JsonUtil.GetIntValue(dataDict, "PreferPoint");
                t_Extractor.CalculatorTotalTradeGoldData(dataDict);
                t_Extractor.TerritoryBuildingStatusChanged();
            }

            m_CallBack(out_CBData);
        }

    }

}

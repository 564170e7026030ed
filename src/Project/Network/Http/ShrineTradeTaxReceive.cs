/*
 * Collects the trade tax owed by the territory with ID m_TaxTerritoryID. On a SUCCESS receive
 * code, the reply's TaxGoldCount is stored for the callback and resource data is extracted again.
 * Any other code leaves TaxGoldCount unset and resources unchanged. m_CallBack runs last with
 * ResCode and ReceiveResCode.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineTradeTaxReceive")]
    public class ShrineTradeTaxReceive : ProtocolBase {

        public long m_TaxTerritoryID = 0;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_TRADE_TAX_RECEIVE;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"TaxTerritoryID", m_TaxTerritoryID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            
            ShrineTradeTaxReceiveCBData out_CBData = new ShrineTradeTaxReceiveCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

             //SHRINE_TRADE_TAX_RECEIVE_RESULT_CODE
            out_CBData.ReceiveResCode = Project.JsonUtil.GetIntValue(dataDict, "ReceiveResCode");
            if (out_CBData.ReceiveResCode == (int)SHRINE_TRADE_TAX_RECEIVE_RESULT_CODE.SUCCESS) {
                                
                // Read as a long, so gold totals beyond the int range, such as 3,000,000,000, are
                // kept intact.
                out_CBData.TaxGoldCount = JsonUtil.GetLongValue(dataDict, "TaxGoldCount");
                
                // Resources are refreshed only on success here, unlike RequestTrade, which
                // refreshes them on every reply.
                DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            }

            m_CallBack(out_CBData);
        }

    }

}

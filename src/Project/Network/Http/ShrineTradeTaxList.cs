/*
 * Loads the trade tax list for neighboring territories. The request has only the protocol ID, and
 * the territory data extractor reads the neighbor tax list from every reply regardless of ResCode.
 * The callback runs after extraction, so its receiver sees the new list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineTradeTaxList")]
    public class ShrineTradeTaxList : ProtocolBase {

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_TRADE_TAX_LIST;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineTradeTaxListCBData out_CBData = new ShrineTradeTaxListCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);            
            
            DM.TerritoryDataExtractor.ExtractNeighborTaxDataList(dataDict);

            m_CallBack(out_CBData);
        }

    }
}

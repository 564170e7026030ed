/*
 * Fetches the current shrine promotion message information. The request carries only the protocol
 * ID. The territory data extractor takes the promotion data from every reply, whatever its
 * ResCode, before the callback receives that code. No result code other than ResCode is read.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineMessageInfo")]
    public class ShrineMessageInfo : ProtocolBase {
                        
        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_MESSAGE_INFO;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID}               
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineMessageInfoCBData out_CBData = new ShrineMessageInfoCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // Extraction happens before m_CallBack, so the receiver reads the updated promotion
            // data.
            TerritoryDataExtractor t_Extractor = DM.TerritoryDataExtractor;
            t_Extractor.ExtractPromotionData(dataDict);
            
            m_CallBack(out_CBData);
        }

    }

}

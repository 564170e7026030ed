/*
 * Loads the shrine exploration list. The request carries only the protocol ID, and the response is
 * deserialized into the current territory's data before the callback. Deserialization runs
 * whatever ResCode says, so the caller gets ResCode only after the territory data has been
 * rewritten from the reply.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineExplorationList")]
    public class ShrineExplorationList : ProtocolBase {
                                        
        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_EXPLORATION_LIST;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID}                  
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineExplorationListCBData out_CBData = new ShrineExplorationListCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // Read once here so that the serializer writes into the territory that is current when
            // the reply is processed.
            TerritoryData t_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

            TerritoryDataSerializer.JsonDeserializeShrineExplorationData(dataDict, t_TerritoryData);

            m_CallBack(out_CBData);      
        }
    }

}

/*
 * Loads the shrine quest list. The request carries only the protocol ID. The user info data
 * extracts the quest list from each reply regardless of ResCode, and only then is m_CallBack given
 * the result code. No other state is touched.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineQuestList")]
    public class ShrineQuestList : ProtocolBase {
                        
        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_QUEST_LIST;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID}                  
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineQuestListCBData out_CBData = new ShrineQuestListCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

             //SHRINE_QUEST_LIST_MESSAGE_DATA
            DM.Inst.UserInfoData.ExtractShrineQuestList(dataDict);            

            // Called after extraction, so the receiver sees the refreshed quest list.
            m_CallBack(out_CBData);      
        }
    }

}

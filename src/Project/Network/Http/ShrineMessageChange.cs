/*
 * Edits the text of the current territory's shrine promotion message. m_Message is sent as Message
 * and, on a SUCCESS change code, applied through EditPromotionMessage. By contrast,
 * SetShrineMessage starts a new promotion with StartPromotion. The Dia count is extracted from
 * every reply before m_CallBack.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineMessageChange")]
    public class ShrineMessageChange : ProtocolBase {

        public string m_Message;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_MESSAGE_CHANGE;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"Message", this.m_Message}                
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            
            ShrineMessageChangeCBData out_CBData = new ShrineMessageChangeCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SHRINE_MESSAGE_CHANGE_RESULT_CODE
            out_CBData.ChangeResCode = Project.JsonUtil.GetIntValue(dataDict, "ChangeResCode");
            if (out_CBData.ChangeResCode == (int)SHRINE_MESSAGE_CHANGE_RESULT_CODE.SUCCESS) {               

                TerritoryData t_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
                // Uses the text that was sent. On any other code, the previous promotion message
                // is left as it was.
                t_TerritoryData.ShrinePromotionData.EditPromotionMessage(m_Message);
            }
            // Not gated by the result code, so the Dia count is refreshed on failure too.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            m_CallBack(out_CBData);
        }

    }

}

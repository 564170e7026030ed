/*
 * Sets the shrine promotion message of the current territory. The request carries m_Message, and
 * on a SUCCESS change code the same text starts a new promotion through ShrinePromotionData. The
 * Dia count is extracted from each reply regardless of the code. The callback runs last, so it
 * sees the applied state.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/SetShrineMessage")]
    public class SetShrineMessage : ProtocolBase {

        public string m_Message;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SET_SHRINE_MESSAGE;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"Message", this.m_Message}                
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            SetShrineMessageCBData out_CBData = new SetShrineMessageCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
           
            //SET_SHRINE_MESSAGE_CHANGE_RESULT_CODE
            out_CBData.ChangeResCode = Project.JsonUtil.GetIntValue(dataDict, "ChangeResCode");
            if (out_CBData.ChangeResCode == (int)SET_SHRINE_MESSAGE_CHANGE_RESULT_CODE.SUCCESS) {

                TerritoryData t_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
                // The text used is the one that was sent, held in m_Message; the reply is not read
                // for it here.
                t_TerritoryData.ShrinePromotionData.StartPromotion(this.m_Message);
            }
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            m_CallBack(out_CBData);
        }

    }

}

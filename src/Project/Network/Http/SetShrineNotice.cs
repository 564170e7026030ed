/*
 * Updates the kingdom notice of the current territory. m_Notice is sent as Notice, and it is
 * copied into KingdomNotice only on a SUCCESS change code. The Dia count is extracted from every
 * reply, and then m_CallBack receives ResCode and ChangeResCode.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/SetShrineNotice")]
    public class SetShrineNotice : ProtocolBase {

        /// <summary>
        /// Notice text to send. The same string becomes KingdomNotice after success.
        /// </summary>
        public string m_Notice;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SET_SHRINE_NOTICE;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"Notice", this.m_Notice}                
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            SetShrineNoticeCBData out_CBData = new SetShrineNoticeCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SET_SHRINE_NOTICE_CHANGE_RESULT_CODE
            out_CBData.ChangeResCode = Project.JsonUtil.GetIntValue(dataDict, "ChangeResCode");
            if (out_CBData.ChangeResCode == (int)SET_SHRINE_NOTICE_CHANGE_RESULT_CODE.SUCCESS) {

                // The notice is stored from the request field, so on failure the previous notice
                // stays in place.
                DM.Inst.UserInfoData.CurrTerritoryData.KingdomNotice = this.m_Notice;
            }
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            m_CallBack(out_CBData);
        }

    }

}

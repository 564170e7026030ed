/*
 * Deletes the current territory's shrine promotion message. The request carries only the protocol
 * ID. On a SUCCESS delete code, ShrinePromotionData is reset; any other code leaves it untouched.
 * Unlike the edit and extend requests, no Dia count is extracted.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/SetShrineMessage")]
    public class ShrineMessageDelete : ProtocolBase {
               
        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_MESSAGE_DELETE;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineMessageDeleteCBData out_CBData = new ShrineMessageDeleteCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SHRINE_MESSAGE_DURATION_RESULT_CODE
            out_CBData.DeleteResCode = Project.JsonUtil.GetIntValue(dataDict, "DeleteResCode");
            if (out_CBData.DeleteResCode == (int)SHRINE_MESSAGE_DURATION_RESULT_CODE.SUCCESS) {

                TerritoryData t_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
                // The reset takes no reply data, so the local promotion is cleared rather than
                // rebuilt from the server's response.
                t_TerritoryData.ShrinePromotionData.ResetPromoData();
            }
            
            m_CallBack(out_CBData);
        }

    }

}

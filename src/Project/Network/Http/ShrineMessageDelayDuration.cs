/*
 * Extends the duration of the current territory's shrine promotion message. The request holds only
 * the protocol ID. A SUCCESS delay code calls AddPromotionExtension once per reply, so two
 * successful requests add two extensions. The Dia count is extracted from every reply, and
 * m_CallBack gets the two result codes last.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/SetShrineMessage")]
    public class ShrineMessageDelayDuration : ProtocolBase {
        
        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_MESSAGE_DURATION;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineMessageDelayCBData out_CBData = new ShrineMessageDelayCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SHRINE_MESSAGE_DURATION_RESULT_CODE
            out_CBData.DelayResCode = Project.JsonUtil.GetIntValue(dataDict, "DelayResCode");
            if (out_CBData.DelayResCode == (int)SHRINE_MESSAGE_DURATION_RESULT_CODE.SUCCESS) {

                TerritoryData t_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
                // ShrinePromotionData works out the extension itself; this class only triggers it,
                // without reading any duration from the reply.
                t_TerritoryData.ShrinePromotionData.AddPromotionExtension();
            }
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            m_CallBack(out_CBData);
        }

    }

}

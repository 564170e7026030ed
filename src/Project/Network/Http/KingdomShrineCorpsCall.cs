/*
 * Sends the kingdom and land the shrine corps is called to. From the reply it refreshes the
 * diamond count and the kingdom action list, then passes CallResCode to the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Calls the shrine's corps to a kingdom land.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomShrineCorpsCall")]
    public class KingdomShrineCorpsCall : ActionProtocolBase {
        public long m_KingdomID;
        public GLEnum.KingdomLandIndex m_LandID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1407;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "KingdomID", m_KingdomID },
                { "LandID", (int)m_LandID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomShrineCorpsCallCBData cbData = new KingdomShrineCorpsCallCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.CallResCode = JsonUtil.GetIntValue(dataDict, "CallResCode");

            // Neither update depends on CallResCode; both run on every reply.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            DM.Inst.UserInfoData.ExtractKingdomActionData(dataDict);

            m_CallBack(cbData);
        }
    }
}

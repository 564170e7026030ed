/*
 * Asks to give up the user's territory on the given kingdom land. The reply always updates the
 * diamond count, and it updates the user's territory land data only when AbandonResCode is 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Gives up a territory of the user.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomTerrAbandon")]
    public class KingdomTerrAbandon : ProtocolBase {
        public long m_KingdomID;
        public GLEnum.KingdomLandIndex m_LandID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1416;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "KingdomID", m_KingdomID },
                { "LandID", (int)m_LandID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomTerrAbandonCBData cbData = new KingdomTerrAbandonCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.AbandonResCode = JsonUtil.GetIntValue(dataDict, "AbandonResCode");

            // Runs before the result check, so a failed abandon still refreshes the diamond count.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            // This is the same extraction as in KingdomShrineAbandon; the land data changes only
            // on success.
            if (cbData.AbandonResCode == 0)
                DM.Inst.UserInfoData.ExtractUserTerrKLandData(dataDict);

            m_CallBack(cbData);
        }
    }
}

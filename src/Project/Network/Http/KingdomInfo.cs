/*
 * Requests one kingdom by ID and replaces the stored kingdom data with it, making it the current
 * kingdom. It also reads that kingdom's actions from the same reply before the callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// One kingdom with its lands; it becomes the current kingdom that KingdomScene shows.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomInfo")]
    public class KingdomInfo : ActionProtocolBase {
        public long m_KingdomID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1410;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "KingdomID", m_KingdomID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomInfoCBData cbData = new KingdomInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            UserInfoData userInfoData = DM.Inst.UserInfoData;

            // Only the current kingdom is kept.
            userInfoData.ClearKingdomData();
            // The reply is deserialized whatever ResCode holds; unlike KingdomAddrInfo, there is
            // no result-code branch.
            KingdomData kingdomData = KingdomDataSerializer.DoJsonDeserialize(dataDict);
            userInfoData.AddKingdomData(kingdomData);
            // Taken from the deserialized data, not from m_KingdomID.
            userInfoData.CurrKingdomID = kingdomData.KingdomID;

            userInfoData.ExtractKingdomActionData(dataDict);

            m_CallBack(cbData);
        }
    }
}

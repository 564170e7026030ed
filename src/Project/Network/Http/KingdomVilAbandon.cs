/*
 * Sends protocol 1415 with a kingdom ID and a land index, then reads ResCode and AbandonResCode
 * from the reply into KingdomVilAbandonCBData. ExtractDiaCount runs on every reply. The user's
 * TerrKLand data and the kingdom village count are extracted only when AbandonResCode is 0. The
 * callback runs last, after all extraction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Gives up the defence of a village the user holds.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomVilAbandon")]
    public class KingdomVilAbandon : ProtocolBase {
        public long m_KingdomID;
        /// <summary>
        /// Converted to int when the packet is built, so the server receives the enum's number, not
        /// its name.
        /// </summary>
        public GLEnum.KingdomLandIndex m_LandID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1415;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "KingdomID", m_KingdomID },
                { "LandID", (int)m_LandID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomVilAbandonCBData cbData = new KingdomVilAbandonCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.AbandonResCode = JsonUtil.GetIntValue(dataDict, "AbandonResCode");

            // This runs before the result check, so a failed abandon still applies whatever
            // ExtractDiaCount reads from the reply.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            // Only 0 counts as success here; any other AbandonResCode leaves the land and village
            // count data as they were.
            if (cbData.AbandonResCode == 0) {
                DM.Inst.UserInfoData.ExtractUserTerrKLandData(dataDict);
                DM.TerritoryDataExtractor.ExtractKingdomVilCurrCountData(dataDict);
            }

            m_CallBack(cbData);
        }
    }
}

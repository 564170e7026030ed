/*
 * Looks up a kingdom by world and kingdom address. When AddrResCode is 0, it becomes the only
 * stored kingdom and the current one, and its kingdom actions are read. The callback gets ResCode
 * and AddrResCode either way.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// The kingdom at a world and kingdom address; when found it becomes the current kingdom.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomAddrInfo")]
    public class KingdomAddrInfo : ActionProtocolBase {
        public int m_WorldAddress;
        public long m_KingdomAddress;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1412;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "WorldAddress", m_WorldAddress },
                { "KingdomAddress", m_KingdomAddress }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomAddrInfoCBData cbData = new KingdomAddrInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.AddrResCode = JsonUtil.GetIntValue(dataDict, "AddrResCode");

            // On any non-zero AddrResCode, the stored kingdom data is left as it was.
            if (cbData.AddrResCode == 0) {
                UserInfoData userInfoData = DM.Inst.UserInfoData;

                // Clearing first keeps only the looked-up kingdom, so CurrKingdomID names the
                // single stored entry.
                userInfoData.ClearKingdomData();
                KingdomData kingdomData = KingdomDataSerializer.DoJsonDeserialize(dataDict);
                userInfoData.AddKingdomData(kingdomData);
                userInfoData.CurrKingdomID = kingdomData.KingdomID;

                userInfoData.ExtractKingdomActionData(dataDict);
            }

            m_CallBack(cbData);
        }
    }
}

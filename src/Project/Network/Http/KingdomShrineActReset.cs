/*
 * Sends only the protocol ID. From the reply it refreshes the diamond count and the shrine action
 * time, then passes ResetResCode to the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Resets the shrine action interval for diamonds.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomShrineActReset")]
    public class KingdomShrineActReset : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1418;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomShrineActResetCBData cbData = new KingdomShrineActResetCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ResetResCode = JsonUtil.GetIntValue(dataDict, "ResetResCode");

            // Both values are read whatever ResetResCode is, so the stored data follows whatever
            // the reply carries.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            DM.Inst.UserInfoData.ExtractShrineActiontime(dataDict);

            m_CallBack(cbData);
        }
    }
}

/*
 * Sends only the protocol ID. From the reply it refreshes the diamond count and the settlement
 * action time, then passes ResetResCode to the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Resets the settlement action interval for diamonds.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomSettleActReset")]
    public class KingdomSettleActReset : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1419;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomSettleActResetCBData cbData = new KingdomSettleActResetCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ResetResCode = JsonUtil.GetIntValue(dataDict, "ResetResCode");

            // Both values are read whatever ResetResCode is, so the stored data follows whatever
            // the reply carries.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            DM.Inst.UserInfoData.ExtractSettleActiontime(dataDict);

            m_CallBack(cbData);
        }
    }
}

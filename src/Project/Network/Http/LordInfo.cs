/*
 * Sends protocol 1207 with no parameters. It hands the reply to UserInfoData.ExtractLordInfoData,
 * and only ResCode reaches the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Lord summary of the current territory (ranking, counts, arm units).
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/LordInfo")]
    public class LordInfo : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1207;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            LordInfoCBData cbData = new LordInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // This is called before the callback, because LordInfoCBData has no fields and
            // handlers read the lord data from UserInfoData.
            DM.Inst.UserInfoData.ExtractLordInfoData(dataDict);

            m_CallBack(cbData);
        }
    }
}

/*
 * Sends a session check carrying only the protocol ID. Only when ResCode is zero does UserInfoData
 * extract chat message block data from the reply, and this happens before the callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/CheckSession")]
    public class CheckSession : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1002;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            CheckSessionCBData returnData = new CheckSessionCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // A nonzero ResCode skips the extraction, so a failed check leaves the cached block
            // data as it was.
            if (returnData.ResCode == 0) {
                DM.Inst.UserInfoData.ExtractChatMessageBlock(dataDict);
            }

            m_CallBack(returnData);
        }
    }
}

/*
 * Sends an account deletion request carrying only the protocol ID and returns ResCode. No local
 * data is cleared here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/DeleteUser")]
    public class DeleteUser : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1010;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            DeleteUserCBData returnData = new DeleteUserCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            m_CallBack(returnData);
        }
    }
}

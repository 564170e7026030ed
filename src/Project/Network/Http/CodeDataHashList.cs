/*
 * Requests the code data hash list with a packet carrying only the protocol ID. It returns ResCode
 * and the code data version to the caller and hands the reply to
 * CTProtocolBase.ParseCodeDataHashList.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/CodeDataHashList")]
    public class CodeDataHashList : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1100;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            CodeDataHashListCBData returnData = new CodeDataHashListCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.CodeDataVersion = JsonUtil.GetIntValue(dataDict, CODEDATAVERSION_KEYSTRING);

            // Parsing is a static call on CTProtocolBase and runs whatever ResCode is.
            CTProtocolBase.ParseCodeDataHashList(dataDict);

            m_CallBack(returnData);
        }
    }
}

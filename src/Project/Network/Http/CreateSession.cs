/*
 * Opens a session by sending the device language. It then returns the result code, last notice ID,
 * last client version string and market URL for the caller to act on, and writes no local state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/CreateSession")]
    public class CreateSession : ProtocolBase {
        public SystemLanguage m_LangType;
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1000;

            // SystemLanguage is sent as its integer enum value, so the server receives a number
            // rather than a language name.
            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "LangType", (int)m_LangType }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            CreateSessionCBData returnData = new CreateSessionCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.LastNoticeID = JsonUtil.GetIntValue(dataDict, LASTNOTICEID_KEYSTRING);
            returnData.LastClientVersion = JsonUtil.GetStringValue(dataDict, LASTCLIENTVERSION_KEYSTRING);
            returnData.MarketURL = JsonUtil.GetStringValue(dataDict, CLIENTMARKETURL_KEYSTRING);

            m_CallBack(returnData);
        }
    }
}

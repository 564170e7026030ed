/*
 * Sends protocol 1030 with only the protocol ID and wraps the whole reply in a LoginEventData. Its
 * InfoResCode is copied onto the callback data, so a handler can check the result without opening
 * LoginEventData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Daily attendance (login event) state; UserInfoData decides from it whether the roll book opens.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/LoginEventInfo")]
    public class LoginEventInfo : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1030;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            LoginEventInfoCBData cbData = new LoginEventInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.LoginEventData = new LoginEventData(dataDict);
            // This is read after LoginEventData is built, because the value comes from that
            // object's parsed fields and not from dataDict.
            cbData.InfoResCode = cbData.LoginEventData.InfoResCode;

            m_CallBack(cbData);
        }
    }
}

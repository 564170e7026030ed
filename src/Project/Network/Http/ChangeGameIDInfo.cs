/*
 * Sends a password and email to the server and, once the reply's ChangeResCode is zero, writes the
 * sent email into the cached user info before handing both result codes to the caller's callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ChangeGameIDInfo")]
    public class ChangeGameIDInfo : ProtocolBase {
        public string m_Password;
        public string m_Email;

        /// <summary>
        /// The packet holds the protocol ID plus "Password" and "Email", taken straight from the
        /// public fields, so both fields must be set before the request is sent.
        /// </summary>
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1021;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "Password", m_Password },
                { "Email", m_Email }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            ChangeGameIDInfoCBData returnData = new ChangeGameIDInfoCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.ChangeResCode = JsonUtil.GetIntValue(dataDict, "ChangeResCode");

            // The cached address is updated only on a zero ChangeResCode, so any other code leaves
            // the old email in place.
            if (returnData.ChangeResCode == 0) {
                DM.Inst.UserInfoData.EmailAddr = m_Email;
            }

            m_CallBack(returnData);
        }
    }
}

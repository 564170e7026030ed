/*
 * Submits a customer message with its type, nickname, email, title, body and device ID. Only the
 * general and send result codes are read back from the reply.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/CustomerMessage")]
    public class CustomerMessage : ProtocolBase {
        /// <summary>
        /// The popup type is cast to int under "MessageType", so this enum's numeric values are
        /// what the server receives.
        /// </summary>
        public GLEnum.CustomerMessagePopupType m_CustomMsgType;

        public string m_NickName;
        public string m_Email;
        public string m_MessageTitle;
        public string m_MessageContents;
        public string m_DeviceID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 11050;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "MessageType", (int)m_CustomMsgType },
                { "NickName", m_NickName },
                { "Email", m_Email },
                { "MessageTitle", m_MessageTitle },
                { "MessageContents", m_MessageContents },
                { "DeviceID", m_DeviceID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            CustomerMessageCBData returnData = new CustomerMessageCBData();

            // Both codes reach the caller unchanged, and no local state changes on success or
            // failure.
            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.SendResCode = JsonUtil.GetIntValue(dataDict, "SendResCode");

            m_CallBack(returnData);
        }
    }
}

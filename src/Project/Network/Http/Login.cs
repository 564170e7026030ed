/*
 * Sends protocol 1001 with the login type, server type, credentials, device ID, country and a
 * device token, and builds LoginCBData from the reply. Besides ResCode, it reads LoginResCode and
 * LoginServer. It converts each LoginTypeList entry to GLEnum.LoginType and builds one
 * LoginServerData from each LoginServerList dictionary. No user data is stored here; the callback
 * receives all of it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Logs in with the account type and server chosen by AccountManager.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/Login")]
    public class Login : ProtocolBase {
        /// <summary>
        /// Converted to int and sent under the LoginType key.
        /// </summary>
        public GLEnum.LoginType m_Type;
        public int m_ServerType;
        public string m_ID;
        public string m_PW;
        public string m_DeviceID;
        public string m_Country;
        /// <summary>
        /// Sent under the DeviceToken key, not under a Value key.
        /// </summary>
        public string m_Value;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1001;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "LoginType", (int)m_Type },
                { "ServerType", m_ServerType },
                { "ID", m_ID },
                { "PW", m_PW },
                { "DeviceID", m_DeviceID },
                { "Country", m_Country },
                { "DeviceToken", m_Value }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            LoginCBData cbData = new LoginCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.LoginResCode = JsonUtil.GetIntValue(dataDict, "LoginResCode");
            cbData.LoginServer = JsonUtil.GetIntValue(dataDict, "LoginServer");

            // LoginTypeList: the account types linked to this user, as ints.
            foreach (object loginType in JsonUtil.GetListValue(dataDict, "LoginTypeList")) {
                // The inner (long) cast unboxes the JSON number. Unboxing straight to the enum or
                // to int throws InvalidCastException when the boxed value is a long, so the two
                // casts are needed.
                cbData.LoginTypeList.Add((GLEnum.LoginType)(long)loginType);
            }

            // LoginServerList: only sent with LoginResCode 100, the servers this account plays on.
            foreach (Dictionary<string, object> serverDict in JsonUtil.GetListValue(dataDict, "LoginServerList")) {
                // The foreach casts every element to Dictionary<string, object>, so an entry of
                // any other type throws InvalidCastException.
                cbData.LoginServerList.Add(new LoginServerData(serverDict));
            }

            // Runs after both lists are filled, so the handler sees the complete lists.
            m_CallBack(cbData);
        }
    }
}

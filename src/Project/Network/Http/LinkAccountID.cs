/*
 * Sends protocol 1020 with a login type, a game ID and an access token. The callback gets only
 * ResCode and LinkResCode. No user data is extracted here, so the handler must act on LinkResCode
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Links the signed-in game account with the given account of another login type.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/LinkAccountID")]
    public class LinkAccountID : ProtocolBase {
        /// <summary>
        /// Converted to int and sent under the LoginType key.
        /// </summary>
        public GLEnum.LoginType m_Type;
        public string m_GameID;
        /// <summary>
        /// Sent as given; nothing here checks for an empty or null token.
        /// </summary>
        public string m_AccessToken;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1020;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "LoginType", (int)m_Type },
                { "GameID", m_GameID },
                { "AccessToken", m_AccessToken }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            LinkAccountIDCBData cbData = new LinkAccountIDCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            // This is passed through unread; no value is handled here.
            cbData.LinkResCode = JsonUtil.GetIntValue(dataDict, "LinkResCode");

            m_CallBack(cbData);
        }
    }
}

/*
 * Posts one chat message with its channel, nickname, country, contents and the last message ID the
 * client has seen. The reply is then passed to ChattingMgr for that channel, so message data in it
 * is extracted alongside the SendResCode.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ChatSendMessage")]
    public class ChatSendMessage : ChatProtocolBase {
        public string m_ChatChannel;
        public string m_NickName;
        public long m_LastMessageID;
        public string m_Contents;
        public string m_Country;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 12510;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "ChattingChannel", m_ChatChannel },
                { "NickName", m_NickName },
                { "LastMessageID", m_LastMessageID },
                { "Contents", m_Contents },
                { "Country", m_Country }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            ChatSendMessageCBData returnData = new ChatSendMessageCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.SendResCode = JsonUtil.GetIntValue(dataDict, "SendResCode");

            // The channel overload is used because the request names a single channel, and
            // extraction runs whatever SendResCode is.
            GL.Inst.ChattingMgr.ExtractMessageData(m_ChatChannel, dataDict);

            m_CallBack(returnData);
        }
    }
}

/*
 * Forwards message m_MessageID to a target given by m_TargetType and m_TargetValue, using protocol
 * 2030. The reply updates no local data: only ResCode and ForwardingResCode are copied into the
 * callback data. Any local refresh after forwarding is left to the caller.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageForwarding")]    
    public class MessageForwarding : ProtocolBase
    {
        public int m_TargetType = 0;
        /// <summary>
        /// Has no initializer, so it stays null unless set and is then placed into the packet as
        /// null.
        /// </summary>
        public string m_TargetValue;
        public long m_MessageID = 0;
        public int m_MessageKeepFlag = 0;

        public MessageForwarding()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2030;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, 
                { "TargetType", m_TargetType},
                { "TargetValue", m_TargetValue},
                { "MessageID", m_MessageID},
                { "MessageKeepFlag", m_MessageKeepFlag}
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageForwardingCBData resCallBack = new MessageForwardingCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            resCallBack.ForwardingResCode = JsonUtil.GetIntValue(dataDict, "ForwardingResCode");

            // ForwardingResCode is read whatever ResCode holds, and both are handed back
            // unchecked.
            m_CallBack(resCallBack);
        }
    }
}

/*
 * Requests one page of the message box with protocol 2001, filtered by message group and
 * normal-message type. The reply gives the caller paging data (CountPerPage and the total
 * MessageCount). It also updates both the box count and the stored message list from the same
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageList")]    
    public class MessageList : ProtocolBase
    {
        public long m_PageIndex = 0;
        /// <summary>
        /// Both enum fields are cast to int when the packet is built, so the server receives their
        /// numeric values.
        /// </summary>
        public GLEnum.MessageGroupType m_MessageGroupType;
        public GLEnum.NormalMessageType m_NormalMessageType;

        public MessageList()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2001;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "PageIndex", m_PageIndex},
                {"MessageGroupType", (int)m_MessageGroupType},
                {"NormalMessageType", (int)m_NormalMessageType},
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageListCBData resCallBack = new MessageListCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 페이징 카운트
            resCallBack.CountPerPage = JsonUtil.GetIntValue(dataDict, "CountPerPage");
            // 총 쪽지 갯수
            resCallBack.TotalMessageCount = JsonUtil.GetLongValue(dataDict, "MessageCount");

            // 유저 쪽지함 갯수 조회
            DM.Inst.UserInfoData.ExtractUserMessageCount(dataDict);

            // 유저 쪽지리스트
            DM.Inst.UserInfoData.ExtractUserMessageList(dataDict);

            m_CallBack(resCallBack);
        }
    }
}

/*
 * Deletes a list of messages with protocol 2011, sending m_MessageIDList and m_MessageKeepFlag.
 * Every reply refreshes the message count. Only when DeleteResCode is 0 is the same
 * m_MessageIDList removed from the local message list, so the list must not change between sending
 * and the response.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageDelete")]    
    public class MessageDelete : ProtocolBase
    {
        /// <summary>
        /// Starts null and goes into the packet as is, so it must be filled before sending; it is
        /// read again on a successful delete.
        /// </summary>
        public List<long> m_MessageIDList = null;
        public int m_MessageKeepFlag = 0;

        public MessageDelete()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2011;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "MessageIDList", m_MessageIDList},
                { "MessageKeepFlag", m_MessageKeepFlag}
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageDeleteCBData resCallBack = new MessageDeleteCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 유저 쪽지함 갯수 조회
            DM.Inst.UserInfoData.ExtractUserMessageCount(dataDict);

            resCallBack.DeleteResCode = JsonUtil.GetIntValue(dataDict, "DeleteResCode");
            // Any non-zero code leaves the local list untouched, even though the count above was
            // already refreshed from the reply.
            if (0 == resCallBack.DeleteResCode)
            {
                // 쪽지 삭제 리스트 적용
                DM.Inst.UserInfoData.ExtractDeleteUserMessageList(m_MessageIDList);
            }


            m_CallBack(resCallBack);
        }
    }
}

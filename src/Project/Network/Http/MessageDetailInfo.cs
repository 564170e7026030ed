/*
 * Fetches one message's full content with protocol 2002, sending m_MessageID and
 * m_MessageKeepFlag. ExtractUserMessageDetailInfo stores the reply under the same m_MessageID, and
 * then the box count is refreshed from the same dictionary. m_MessageID must therefore keep its
 * request value until the response is handled. The callback carries only ResCode.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageDetailInfo")]    
    public class MessageDetailInfo : ProtocolBase
    {
        public long m_MessageID = 0;
        public int m_MessageKeepFlag = 0;

        public MessageDetailInfo()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2002;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, 
                { "MessageID", m_MessageID},
                { "MessageKeepFlag", m_MessageKeepFlag}
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageDetailInfoCBData resCallBack = new MessageDetailInfoCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 유저 단일 쪽지 데이터 처리
            DM.Inst.UserInfoData.ExtractUserMessageDetailInfo(m_MessageID, dataDict);

            // 유저 쪽지함 갯수 조회
            DM.Inst.UserInfoData.ExtractUserMessageCount(dataDict);

            m_CallBack(resCallBack);
        }
    }
}

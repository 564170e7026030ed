/*
 * Resells the gift attached to message m_MessageID with protocol 2004. ResellResCode goes back to
 * the caller, and the user's dia count is refreshed from the same reply whatever that code is. The
 * local message list is not changed here.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageGiftResell")]    
    public class MessageGiftResell : ProtocolBase
    {
        public long m_MessageID = 0;
        public int m_MessageKeepFlag = 0;

        public MessageGiftResell()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2004;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, 
                { "MessageID", m_MessageID},
                { "MessageKeepFlag", m_MessageKeepFlag}
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageGiftResellCBData resCallBack = new MessageGiftResellCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // Not tested before the dia refresh below, so a failed resell still updates the count
            // from whatever the reply carries.
            resCallBack.ResellResCode = JsonUtil.GetIntValue(dataDict, "ResellResCode");

            // 유저 일빼끼 정보 갱신
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            m_CallBack(resCallBack);
        }
    }
}

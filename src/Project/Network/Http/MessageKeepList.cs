/*
 * Loads the list of kept messages with protocol 2020. The request holds only the header ID. The
 * full reply dictionary is handed to ExtractKeepingMessageList before the callback reports
 * ResCode.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageKeepList")]    
    public class MessageKeepList : ProtocolBase
    {
        public MessageKeepList()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2020;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageKeepListCBData resCallBack = new MessageKeepListCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 유저 유지중인 쪽지리스트
            DM.Inst.UserInfoData.ExtractKeepingMessageList(dataDict);

            // The extractor runs first, so by the time the caller is notified, the local kept list
            // already reflects this reply.
            m_CallBack(resCallBack);
        }
    }
}

/*
 * Queries the user's message box count with protocol 2000, sending only the header ID. The whole
 * reply goes to UserInfoData.ExtractUserMessageCount before ResCode is returned through
 * m_CallBack.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageCount")]    
    public class MessageCount : ProtocolBase
    {
        public MessageCount()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2000;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID } };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageCountCBData resCallBack = new MessageCountCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 유저 쪽지함 갯수 조회
            DM.Inst.UserInfoData.ExtractUserMessageCount(dataDict);

            // ResCode is not checked first, so the extractor also runs on failed replies and the
            // callback always fires.
            m_CallBack(resCallBack);
        }
    }
}

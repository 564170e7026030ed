/*
 * Marks message m_MessageID as kept with protocol 2021; only the ID is sent. When KeepResCode is
 * 0, the same ID is added locally through ExtractKeepingMessage. Any other code leaves local data
 * untouched.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageKeep")]    
    public class MessageKeep : ProtocolBase
    {
        public long m_MessageID = 0;

        public MessageKeep()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2021;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, 
                { "MessageID", m_MessageID}
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageKeepCBData resCallBack = new MessageKeepCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            resCallBack.KeepResCode = JsonUtil.GetIntValue(dataDict, "KeepResCode");
            // The ID added locally comes from the request field, not from the reply, so
            // m_MessageID must not change before the response is processed.
            if (0 == resCallBack.KeepResCode)
            {
                // 유지커팅에 추가
                DM.Inst.UserInfoData.ExtractKeepingMessage(m_MessageID);
            }

            m_CallBack(resCallBack);
        }
    }
}

/*
 * Sends a new message with a title and body to the user named m_TargetNickName, using protocol
 * 2010. When ResCode is 0, the reply is passed to ExtractChatMessageBlock. SendResCode is read in
 * every case and returned with ResCode.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageSend")]    
    public class MessageSend : ProtocolBase
    {
        public string m_TargetNickName;
        public string m_MessageTitle;
        public string m_MessageContents;

        public MessageSend()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2010;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, 
                { "TargetNickName", m_TargetNickName },
                { "MessageTitle", m_MessageTitle },
                { "MessageContents", m_MessageContents }
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageSendCBData resCallBack = new MessageSendCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // This tests the general ResCode, not SendResCode, so the block-list update can run
            // even when SendResCode reports that the send failed.
            if (0 == resCallBack.ResCode)
            {
                // 메신저 차단 리스트 추가
                DM.Inst.UserInfoData.ExtractChatMessageBlock(dataDict);
            }
            
            resCallBack.SendResCode = JsonUtil.GetIntValue(dataDict, "SendResCode");
            m_CallBack(resCallBack);
        }
    }
}

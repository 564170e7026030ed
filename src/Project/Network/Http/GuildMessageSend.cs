/*
 * Sends a message with a title and contents to the guild identified by m_TargetGuildID. When
 * ResCode reports SUCCESS, the chat message block in the reply is parsed into
 * DM.Inst.UserInfoData. The per-send result code is read for the callback in every case.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildMessageSend")]
    public class GuildMessageSend : ProtocolBase
    {
        /// <summary>
        /// Target guild and message text, sent under "TargetGuildID", "MessageTitle" and
        /// "MessageContents". The strings default to empty rather than null.
        /// </summary>
        public long     m_TargetGuildID  = 0L;
        public string   m_MessageTitle      = string.Empty;
        public string   m_MessageContents   = string.Empty;
       
        public GuildMessageSend() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_MESSAGE_SEND_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },                

                { "TargetGuildID", m_TargetGuildID },
                { "MessageTitle", m_MessageTitle },
                { "MessageContents", m_MessageContents },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildMessageSendCBData cbData   = new GuildMessageSendCBData();

            cbData.ResCode                  = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // Only the outer ResCode gates parsing here, not SendResCode. A reply with ResCode
            // SUCCESS but a non-success SendResCode still has its chat block extracted.
            if(cbData.ResCode == (int) GL.ErrorCode.SUCCESS)
            {
                DM.Inst.UserInfoData.ExtractChatMessageBlock(dataDict);
            }

            // SendResCode is read after any extraction and is reported to the callback whatever
            // its value.
            cbData.SendResCode              = JsonUtil.GetIntValue(dataDict, "SendResCode");
            
            m_CallBack.Invoke(cbData);
        }
    }
}

/*
 * Sends a join request to the guild in m_GuildID. On a successful JoinResCode it sets
 * GuildData.IsJoinReq to true. No other local state changes, and the callback receives both result
 * codes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildRequestJoin")]
    public class GuildRequestJoin : ProtocolBase
    {
        /// <summary>
        /// Guild to join, sent as "GuildID".
        /// </summary>
        public long m_GuildID = 0L;

        public GuildRequestJoin() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_REQ_JOIN_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },                

                { "GuildID", m_GuildID },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildRequestJoinCBData cbData   = new GuildRequestJoinCBData();

            cbData.ResCode                  = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.JoinResCode              = JsonUtil.GetIntValue(dataDict, "JoinResCode");

            if(cbData.JoinResCode == (int)GL.ErrorCode.SUCCESS)
            {
                // Set only on success, and nothing in this class sets it back to false.
                DM.Inst.GuildData.IsJoinReq = true;
            }            

            m_CallBack.Invoke(cbData);
        }
    }
}

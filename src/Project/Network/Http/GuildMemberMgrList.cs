/*
 * Uses the same paging pattern as the plain member list, but asks for the management view of
 * members with CS_GUILD_MANAGE_MEMBER_LIST_REQ. The entries are parsed with
 * ExtractGuildMemberMgrData into DM.Inst.GuildData. Only the paging numbers and ResCode travel in
 * the callback data, so the member rows must be read from GuildData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildMemberMgrList")]
    public class GuildMemberMgrList : ProtocolBase
    {
        /// <summary>
        /// Page to request, sent as "PageIndex"; it defaults to 0.
        /// </summary>
        public long m_PageIndex = 0L;

        public GuildMemberMgrList() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_MANAGE_MEMBER_LIST_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },                

                { "PageIndex", m_PageIndex },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildMemberMgrListCBData cbData = new GuildMemberMgrListCBData();

            cbData.ResCode                                      = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.CountPerPage                                 = JsonUtil.GetIntValue(dataDict, "CountPerPage");
            
            cbData.MemberCount                                  = JsonUtil.GetIntValue(dataDict, "MemberCount");
            // Runs whatever ResCode says, so every reply is handed to the management-list parser.
            DM.Inst.GuildData.ExtractGuildMemberMgrData(dataDict);

            m_CallBack.Invoke(cbData);
        }
    }
}

/*
 * Fetches one page of the guild's member list. The page number goes out in the request. The
 * reply's paging numbers travel to the callback, while the member entries are parsed into the
 * shared DM.Inst.GuildData store, so callers read the members from GuildData rather than from the
 * callback data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildMemberList")]
    public class GuildMemberList : ProtocolBase
    {
        /// <summary>
        /// Page to request, sent as "PageIndex"; it defaults to 0.
        /// </summary>
        public long m_PageIndex = 0L;

        public GuildMemberList() : base()
		{
			
		}
        
        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_MEMBER_LIST_REQ;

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
            GuildMemberListCBData cbData = new GuildMemberListCBData();

            cbData.ResCode                                      = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            // CountPerPage and MemberCount let the caller work out how many pages exist; for
            // example, 45 members at 20 per page round up to 3 pages.
            cbData.CountPerPage                                 = JsonUtil.GetIntValue(dataDict, "CountPerPage");            

            cbData.MemberCount                                  = JsonUtil.GetIntValue(dataDict, "MemberCount");
            // Member parsing runs on every reply, because no result code is checked first.
            DM.Inst.GuildData.ExtractGuildMemberData(dataDict);

            m_CallBack.Invoke(cbData);
        }
    }
}

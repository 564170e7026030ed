/*
 * Fetches one page of pending guild join requests. The paging numbers, CountPerPage and
 * GuildRequestCount, go to the callback. The request entries themselves are parsed into
 * DM.Inst.GuildData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildRequestList")]
    public class GuildRequestList : ProtocolBase
    {
        /// <summary>
        /// Page to request, sent as "PageIndex"; it defaults to 0.
        /// </summary>
        public long m_PageIndex = 0L;

        public GuildRequestList() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_REQ_JOIN_LIST_REQ;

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
            GuildRequestListCBData cbData       = new GuildRequestListCBData();

            cbData.ResCode                      = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.CountPerPage                 = JsonUtil.GetIntValue(dataDict, "CountPerPage");

            // Read as a long, unlike the int MemberCount in the member-list replies. For example,
            // 23 requests at 10 per page span 3 pages.
            cbData.GuildRequestCount            = JsonUtil.GetLongValue(dataDict, "GuildRequestCount");
            // Parsing runs on every reply, with no result-code check.
            DM.Inst.GuildData.ExtractGuildRequestData(dataDict);

            m_CallBack.Invoke(cbData);
        }
    }
}

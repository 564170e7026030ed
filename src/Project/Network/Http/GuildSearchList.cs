/*
 * Searches guilds by name. The reply's results are parsed into DM.Inst.GuildData, and only ResCode
 * travels in the callback data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildSearchList")]
    public class GuildSearchList : ProtocolBase
    {
        /// <summary>
        /// Name to search, sent as "GuildName". It defaults to null, so callers assign it before
        /// sending.
        /// </summary>
        public string m_GuildName = null;

        public GuildSearchList() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_SEARCH_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },                

                { "GuildName", m_GuildName },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildSearchListCBData cbData        = new GuildSearchListCBData();

            cbData.ResCode                      = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // Parsing runs on every reply, and callers read the results from GuildData afterwards
            // rather than from cbData.
            DM.Inst.GuildData.ExtractGuildSearchData(dataDict, DM.Inst.GuildData);

            m_CallBack.Invoke(cbData);
        }
    }
}

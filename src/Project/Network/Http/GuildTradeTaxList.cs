/*
 * Sends a bare CS_GUILD_DEPENDENCY_LIST_REQ and parses the reply's dependency list into
 * DM.Inst.GuildData. Only ResCode goes to the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildTradeTaxList")]
    public class GuildTradeTaxList : ProtocolBase
    {
        public GuildTradeTaxList() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_DEPENDENCY_LIST_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildTradeTaxListCBData cbData      = new GuildTradeTaxListCBData();

            cbData.ResCode                      = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // Runs on every reply, with no result-code check, so callers read the list from
            // GuildData.
            DM.Inst.GuildData.ExtractDependencyDataList(dataDict);

            m_CallBack.Invoke(cbData);
        }
    }
}

/*
 * Requests the guild's mission list, sending nothing but the protocol ID. The reply is parsed into
 * MyGuild's quest data, and then the quest update on GuildData fires before the callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildQuestList")]
    public class GuildQuestList : ProtocolBase
    {
        public GuildQuestList() : base() {

        }

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_MISSION_LIST_REQ;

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
            GuildQuestListCBData cbData             = new GuildQuestListCBData();

            cbData.ResCode                      = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // MyGuild is dereferenced with no null check and no result-code check, so the local
            // user's guild must already be loaded when this reply arrives.
            DM.Inst.GuildData.MyGuild.ExtractGuildQuestData(dataDict);
            // Runs after extraction, so the update works on the freshly parsed quest list.
            DM.Inst.GuildData.MyGuildQuestUpdate();

            m_CallBack.Invoke(cbData);
        }
    }
}

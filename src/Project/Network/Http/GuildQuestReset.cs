/*
 * Asks the server to reset a guild quest by m_QuestID. Every reply updates the guild's diamond
 * count. Only a successful ResetResCode re-reads the full quest list and fires the quest update.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildQuestReset")]
    public class GuildQuestReset : ProtocolBase
    {
        /// <summary>
        /// Quest to reset, sent as an int under "QuestID". The progress requests use the long
        /// OrderedID instead.
        /// </summary>
        public int m_QuestID = 0;

        public GuildQuestReset() : base() {

        }

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_MISSION_RESET_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "QuestID", m_QuestID },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildQuestResetCBData cbData        = new GuildQuestResetCBData();

            cbData.ResCode                  = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ResetResCode             = JsonUtil.GetIntValue(dataDict, "ResetResCode");

            // The diamond count is parsed before the success check, so a failed reset still
            // refreshes it.
            DM.Inst.GuildData.MyGuild.ExtraGuildDiaCount(dataDict);

            // The quest list is reloaded only when the reset succeeded; otherwise the cached
            // quests stay as they were.
            if(cbData.ResetResCode == (int)GL.ErrorCode.SUCCESS)
            {
                DM.Inst.GuildData.MyGuild.ExtractGuildQuestData(dataDict);
                DM.Inst.GuildData.MyGuildQuestUpdate();
            }

            m_CallBack.Invoke(cbData);
        }
    }
}

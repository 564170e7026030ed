/*
 * Ends progress on one ordered guild quest, identified by m_OrderedID. When QuestResCode is
 * SUCCESS and the user has a guild, the reply refreshes that quest entry and marks it ended if its
 * progress type has become Finish. The guild then receives the quest's common rewards,
 * togetherness is re-read, and both the guild-wide and the per-quest updates fire. Every other
 * reply only reaches the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildQuestProgressEnd")]
    public class GuildQuestProgressEnd : ProtocolBase
    {
        /// <summary>
        /// Identifies the quest entry. It is sent as "OrderedID" and reused on the reply to look up
        /// and update the same entry.
        /// </summary>
        public long m_OrderedID = 0;

        public GuildQuestProgressEnd() : base() {
            
        }

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_MISSION_END_PROGRESS_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "OrderedID", m_OrderedID },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildQuestProgressEndCBData cbData          = new GuildQuestProgressEndCBData();

            cbData.ResCode                      = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.QuestResCode                 = JsonUtil.GetIntValue(dataDict, "QuestResCode");            

            if(cbData.QuestResCode == (int)GL.ErrorCode.SUCCESS && DM.Inst.GuildData.MyGuild != null)
            {
                // Fetched before ExtractGuildQuestData runs on the same ID. Its MissionData later
                // supplies the common reward list passed to ExtractGuildRewardData.
                GuildSubQuestData beforeData    = DM.Inst.GuildData.MyGuild.GetUserGuildQuestData(m_OrderedID);                
                GuildSubQuestData nextData      = DM.Inst.GuildData.MyGuild.ExtractGuildQuestData(m_OrderedID, dataDict);

                if(nextData != null)
                {
                    // Only a Finish progress type flags the sub-quest as ended. A null nextData or
                    // any other progress type leaves its state as it was.
                    if(nextData.ProgressType == GLEnum.GuildQuestProgressType.Finish)
                    {
                        DM.Inst.GuildData.MyGuild.SetGuildSubQuestStateEnd(m_OrderedID);
                    }
                }                

                // Rewards come from the entry read before extraction, not from nextData.
                DM.Inst.GuildData.MyGuild.ExtractGuildRewardData(beforeData.MissionData.GetCommonRewardDataList());
                DM.Inst.GuildData.MyGuild.ExtractGuildTogetherness(dataDict);
                DM.Inst.GuildData.MyGuildDataUpdate();
                // The guild-wide update fires first, then the update for this quest ID alone.
                DM.Inst.GuildData.MyGuildQuestDataUpdate(m_OrderedID);
            }
            
            // The callback runs for failed replies too, carrying both ResCode and QuestResCode.
            m_CallBack.Invoke(cbData);
        }
    }
}

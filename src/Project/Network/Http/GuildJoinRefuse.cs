/*
 * Rejects a user's application to join the guild. A zero RefuseResCode lowers the cached pending
 * request count by one and calls MyGuildDataUpdate. The member count is left as it is, and the
 * callback always runs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildJoinRefuse")]
    public class GuildJoinRefuse : global::Project.Network.Http.ProtocolBase
    {
        public long m_MemberUserID;

        public GuildJoinRefuse()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2214;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"MemberUserID", this.m_MemberUserID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildJoinRefuseCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.RefuseResCode = dataDict.GetIntValue("RefuseResCode");

            // Only RequestMemberCount changes: with 3 pending requests, a refusal leaves 2.
            // GuildJoinApprove, by contrast, also adds a member.
            if (cb_data.RefuseResCode == 0)
            {
                // 정상처리
                DM.Inst.GuildData.MyGuild.RequestMemberCount--;

                // 길드 데이터 갱신
                DM.Inst.GuildData.MyGuildDataUpdate();
            }

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

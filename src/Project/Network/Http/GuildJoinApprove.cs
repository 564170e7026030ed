/*
 * Accepts a user's application to join the guild. A zero ApproveResCode moves one from the pending
 * applications count to the member count on the cached own guild, then MyGuildDataUpdate refreshes
 * it. The callback always runs last.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildJoinApprove")]
    public class GuildJoinApprove : global::Project.Network.Http.ProtocolBase
    {
        public long m_MemberUserID;

        public GuildJoinApprove()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2213;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"MemberUserID", this.m_MemberUserID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildJoinApproveCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.ApproveResCode = dataDict.GetIntValue("ApproveResCode");

            if (cb_data.ApproveResCode == 0)
            {
                // 정상처리
                DM.Inst.GuildData.MyGuild.MemberCount++;
                // Counts are adjusted locally rather than reloaded. With 10 members and 3 pending
                // requests, success leaves 11 members and 2 requests.
                DM.Inst.GuildData.MyGuild.RequestMemberCount--;

                // 길드 데이터 갱신
                DM.Inst.GuildData.MyGuildDataUpdate();
            }

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

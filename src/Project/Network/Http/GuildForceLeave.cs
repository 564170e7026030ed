/*
 * Removes a member from the guild at the player's request. On a zero ForceResCode, the member is
 * dropped from the held member management data and MyGuildDataUpdate refreshes the guild. The
 * callback runs afterwards in every case.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildForceLeave")]
    public class GuildForceLeave : global::Project.Network.Http.ProtocolBase
    {
        /// <summary>
        /// Sent as MemberUserID and reused in ProcessResponse as the id to remove, so it must stay
        /// unchanged until the response arrives.
        /// </summary>
        public long m_MemberUserID;

        public GuildForceLeave()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2216;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"MemberUserID", this.m_MemberUserID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildForceLeaveCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.ForceResCode = dataDict.GetIntValue("ForceResCode");

            if (cb_data.ForceResCode == 0)
            {
                // 정상처리
                DM.Inst.GuildData.RemoveGuildMemberMgrData(this.m_MemberUserID);

                // 길드 데이터 갱신
                DM.Inst.GuildData.MyGuildDataUpdate();
            }

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

/*
 * Sends a request to change whether the guild accepts joins. On a zero ChangeResCode, the same
 * flag is applied to the cached own guild through SetJoinFlag, and then the callback is invoked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildChangeJoin")]
    public class GuildChangeJoin : global::Project.Network.Http.ProtocolBase
    {
        /// <summary>
        /// On the wire the value is inverted: true goes out as JoinFlag 0 and false as 1.
        /// SetJoinFlag receives the bool unchanged.
        /// </summary>
        public bool m_JoinFlag;

        public GuildChangeJoin()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2228;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"JoinFlag", (this.m_JoinFlag == true ? 0 : 1)},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildChangeJoinCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.ChangeResCode = dataDict.GetIntValue("ChangeResCode");

            if (cb_data.ChangeResCode == 0)
            {
                // 정상처리
                DM.Inst.GuildData.MyGuild.SetJoinFlag(this.m_JoinFlag);
            }

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

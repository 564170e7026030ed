/*
 * Requests a new guild name. The response is passed to ExtraGuildDiaCount before the result check,
 * so a failed rename still applies it. A zero ChangeResCode stores m_GuildName on the cached own
 * guild and calls MyGuildDataUpdate. The callback always runs last.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildChangeName")]
    public class GuildChangeName : global::Project.Network.Http.ProtocolBase
    {
        public string m_GuildName;

        public GuildChangeName()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2225;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"GuildName", this.m_GuildName},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildChangeNameCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.ChangeResCode = dataDict.GetIntValue("ChangeResCode");

            // 길드 장표 갱신 시, 길드 장표 갯수 갱신
            DM.Inst.GuildData.MyGuild.ExtraGuildDiaCount(dataDict);

            // Only this branch depends on the result code. The count update above happens on every
            // outcome.
            if (cb_data.ChangeResCode == 0)
            {
                // 정상처리
                DM.Inst.GuildData.MyGuild.GuildName = this.m_GuildName;

                // Runs after GuildName is assigned, so the refresh sees the new name.
                DM.Inst.GuildData.MyGuildDataUpdate();
            }

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

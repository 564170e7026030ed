/*
 * Requests a new guild mark id. The response first goes to ExtraGuildDiaCount, whatever
 * ChangeResCode says. Only a zero ChangeResCode stores m_MarkID on the cached own guild and calls
 * MyGuildDataUpdate. The callback runs last in every case.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildChangeMark")]
    public class GuildChangeMark : global::Project.Network.Http.ProtocolBase
    {
        public int m_MarkID;

        public GuildChangeMark()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2224;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"MarkID", this.m_MarkID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildChangeMarkCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.ChangeResCode = dataDict.GetIntValue("ChangeResCode");

            // 길드 장표 갱신 시, 길드 장표 갯수 갱신
            DM.Inst.GuildData.MyGuild.ExtraGuildDiaCount(dataDict);

            // ExtraGuildDiaCount above has already run, even on failure. From here on, only
            // success changes local state.
            if (cb_data.ChangeResCode == 0)
            {
                // 정상처리
                DM.Inst.GuildData.MyGuild.GuildMarkID = this.m_MarkID;

                // Runs after GuildMarkID is assigned, so the refresh sees the new mark.
                DM.Inst.GuildData.MyGuildDataUpdate();
            }

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

/*
 * Leaves the player's current guild, following GuildDelete step for step. A zero LeaveResCode
 * clears the cached own-guild info. The territory resource data and temple hero list are extracted
 * from every response, and the callback runs last.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildLeave")]
    public class GuildLeave : global::Project.Network.Http.ProtocolBase
    {
        public GuildLeave()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2215;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildLeaveCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.LeaveResCode = dataDict.GetIntValue("LeaveResCode");

            if (cb_data.LeaveResCode == 0)
            {
                // 정상처리
                DM.Inst.GuildData.ClearMyGuildInfo();
            }

            // This sits outside the result check, so even a failed leave passes the response to
            // both extractors.
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

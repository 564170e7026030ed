/*
 * Requests deletion of the player's guild. A zero DeleteResCode clears the cached own-guild info.
 * The territory resource data and temple hero list are then extracted from the response on every
 * outcome, and the callback runs last.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildDelete")]
    public class GuildDelete : global::Project.Network.Http.ProtocolBase
    {
        public GuildDelete()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2226;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildDeleteCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.DeleteResCode = dataDict.GetIntValue("DeleteResCode");

            if (cb_data.DeleteResCode == 0)
            {
                // 정상처리
                DM.Inst.GuildData.ClearMyGuildInfo();
            }

            // This sits outside the result check, so a failed delete still passes the response to
            // both extractors.
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

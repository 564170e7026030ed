/*
 * Fetches one page of the guild list. CountPerPage and GuildCount from the response go into the
 * callback data. The guild entries are extracted into DM.Inst.GuildData, which is also passed as
 * the extractor's second argument.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildList")]
    public class GuildList : global::Project.Network.Http.ProtocolBase
    {
        public long m_PageIndex;
        
        public GuildList()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2200;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"PageIndex", this.m_PageIndex},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildListCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);

            cb_data.CountPerPage = dataDict.GetIntValue("CountPerPage");
            cb_data.GuildCount = dataDict.GetLongValue("GuildCount");

            // Runs before the callback and whatever ResCode says, so the list is in place when the
            // caller reacts.
            DM.Inst.GuildData.ExtractGuildListData(dataDict, DM.Inst.GuildData);

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

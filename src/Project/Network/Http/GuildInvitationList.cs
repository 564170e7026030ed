/*
 * Fetches one page of guild invitations. The paging figures from the response go into the callback
 * data. The invitation entries are extracted into DM.Inst.GuildData before the callback runs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildInvitationList")]
    public class GuildInvitationList : global::Project.Network.Http.ProtocolBase
    {
        public long m_PageIndex;
        
        public GuildInvitationList()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2206;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"PageIndex", this.m_PageIndex},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildInvitationListCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);

            cb_data.CountPerPage = dataDict.GetIntValue("CountPerPage");
            // The total is read as a long, while CountPerPage above is an int.
            cb_data.GuildInvitationCount = dataDict.GetLongValue("GuildInvitationCount");

            // Runs whatever ResCode says. GuildData is both the receiver and the second argument.
            DM.Inst.GuildData.ExtractGuildInviteData(dataDict, DM.Inst.GuildData);

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

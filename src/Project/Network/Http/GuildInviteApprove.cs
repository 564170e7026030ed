/*
 * Accepts an invitation from the guild given by m_GuildID. ApproveResCode is passed to the
 * callback unchecked. The territory resource data and temple hero list are extracted from every
 * response first, as GuildDelete and GuildLeave also do.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildInviteApprove")]
    public class GuildInviteApprove : global::Project.Network.Http.ProtocolBase
    {
        	public long m_GuildID;

        public GuildInviteApprove()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2231;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},
                
	{"GuildID",this.m_GuildID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildInviteApproveCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.ApproveResCode = dataDict.GetIntValue("ApproveResCode");

            // Runs before the callback, so a caller reacting to the join sees the refreshed
            // territory data, even after a failed approve.
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

            this.m_CallBack.Invoke(cb_data);
        }
        
    }
}

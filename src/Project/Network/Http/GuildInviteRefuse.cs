/*
 * Declines an invitation from the guild given by m_GuildID. Unlike GuildInviteApprove, it extracts
 * no territory data and changes no local state. RefuseResCode goes to the callback unchecked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildInviteRefuse")]
    public class GuildInviteRefuse : global::Project.Network.Http.ProtocolBase
    {
        	public long m_GuildID;

        public GuildInviteRefuse()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2232;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},
                
	{"GuildID",this.m_GuildID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildInviteRefuseCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            // A non-zero RefuseResCode is not handled here, and the callback alone decides how to
            // react.
            cb_data.RefuseResCode = dataDict.GetIntValue("RefuseResCode");

            this.m_CallBack.Invoke(cb_data);
        }
        
    }
}

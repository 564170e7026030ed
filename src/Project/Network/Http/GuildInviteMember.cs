/*
 * Invites a user to the guild by nickname rather than by user id. A zero InviteResCode triggers
 * MyGuildDataUpdate. The callback always follows, with InviteResCode for the caller to act on.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildInviteMember")]
    public class GuildInviteMember : global::Project.Network.Http.ProtocolBase
    {
        	/// <summary>
        	/// Sent as NickName and not read again after the packet is built.
        	/// </summary>
        	public string m_NickName;
        
        public GuildInviteMember()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2229;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},
                
	{"NickName",this.m_NickName},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildInviteMemberCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.InviteResCode = dataDict.GetIntValue("InviteResCode");

            if(cb_data.InviteResCode == 0)
            {
                // 길드 데이터 갱신
                DM.Inst.GuildData.MyGuildDataUpdate();
            }

            this.m_CallBack.Invoke(cb_data);
        }
        
    }
}

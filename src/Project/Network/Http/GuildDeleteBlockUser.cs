/*
 * Asks the server to remove a user from the guild block list, and removes the same id from the
 * cached own guild.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildDeleteBlockUser")]
    public class GuildDeleteBlockUser : global::Project.Network.Http.ProtocolBase
    {
        public long m_BlockUserID;

        public GuildDeleteBlockUser()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2235;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"BlockUserID", this.m_BlockUserID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildDeleteBlockUserCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            // DeleteUserID is the requested id, not a value read from the response.
            cb_data.DeleteUserID = this.m_BlockUserID;

            // Only a null MyGuild skips the removal. ResCode is not consulted, so the local list
            // changes whatever the server answered.
            if (DM.Inst.GuildData.MyGuild != null)
            {
                DM.Inst.GuildData.MyGuild.RemoveGuildBlockUserID(this.m_BlockUserID);
            }

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

/*
 * Sends a diplomacy proposal of type m_Type to another guild. The type and the target id both go
 * out in the packet and are reused locally. A zero RequestResCode passes them to
 * MyGuildDiplomacyUpdate, the same call GuildDiplomacyDelete makes on success.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildDiplomacyRequest")]
    public class GuildDiplomacyRequest : global::Project.Network.Http.ProtocolBase
    {
        public long m_GuildID;
        /// <summary>
        /// Sent as its int value under DiplomacyType. The same enum value is reused locally after a
        /// successful request.
        /// </summary>
        public GLEnum.GuildDiplomacyReqType m_Type;

        public GuildDiplomacyRequest()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2240;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"RGuildID", this.m_GuildID},
                {"DiplomacyType", (int)this.m_Type},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildDiplomacyRequestCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.RequestResCode = dataDict.GetIntValue("RequestResCode");

            // On success the pending relation is recorded locally; on failure only the reset
            // callback is raised, as in GuildDiplomacyDelete, and the held diplomacy data stays.
            if(cb_data.RequestResCode == 0)
            {
                DM.Inst.GuildData.MyGuildDiplomacyUpdate(m_Type, m_GuildID);
            }
            else
            {
                DM.Inst.GuildData.MyGuildDiplomacyReset();
            }

            // Runs after either branch, so the callback sees the data already updated or reset.
            this.m_CallBack.Invoke(cb_data);
        }
    }
}

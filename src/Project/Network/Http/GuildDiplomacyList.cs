/*
 * Fetches a guild's diplomacy list. The whole response goes to ExtractDiplomacyListData together
 * with m_IsSlave, and then the callback is invoked with only ResCode filled.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildDiplomacyList")]
    public class GuildDiplomacyList : global::Project.Network.Http.ProtocolBase
    {
        public long m_GuildID;
        /// <summary>
        /// Sent as SlaveFlag 1 for true and 0 for false. The same bool is also passed to the
        /// extractor, so the extractor is given the flag the server received.
        /// </summary>
        public bool m_IsSlave;

        public GuildDiplomacyList()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2260;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"GuildID", this.m_GuildID},
                {"SlaveFlag", this.m_IsSlave ? 1 : 0 },
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildDiplomacyListCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);

            DM.Inst.GuildData.ExtractDiplomacyListData(dataDict, m_IsSlave);

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

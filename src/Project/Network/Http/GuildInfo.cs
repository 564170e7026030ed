/*
 * Fetches one guild's information by m_GuildID, passes the whole response to ExtractGuildInfoData,
 * and then invokes the callback carrying only ResCode.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildInfo")]
    public class GuildInfo : global::Project.Network.Http.ProtocolBase
    {
        public long m_GuildID;
        
        public GuildInfo()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2207;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"GuildID", this.m_GuildID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildInfoCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);

            // Extraction runs whatever ResCode says and before the callback, so callers read the
            // result from DM.Inst.GuildData rather than from the callback data.
            DM.Inst.GuildData.ExtractGuildInfoData(dataDict);

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

/*
 * Sends an alliance choice between two guilds and hands ResCode and ChooseResCode to the callback.
 * No local guild data is touched on any outcome.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildChooseAlliance")]
    public class GuildChooseAlliance : global::Project.Network.Http.ProtocolBase
    {
        public long m_SGuildID;
        public long m_DGuildID;
        /// <summary>
        /// Sent as its underlying int value under AllianceFlag. Renumbering the enum changes what
        /// the server receives.
        /// </summary>
        public GLEnum.WarPosition m_AllianceFlag;

        public GuildChooseAlliance()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2243;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"SGuildID", this.m_SGuildID},
                {"DGuildID", this.m_DGuildID},
                {"AllianceFlag", (int)this.m_AllianceFlag},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildChooseAllianceCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            // Both codes are passed on unchecked, and the callback alone decides what counts as
            // success.
            cb_data.ChooseResCode = dataDict.GetIntValue("ChooseResCode");

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

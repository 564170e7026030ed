/*
 * Asks the server to end the diplomacy relation with another guild. A zero DeleteResCode calls
 * MyGuildDiplomacyUpdate with the locally held type and guild id. Any other code calls
 * MyGuildDiplomacyReset instead, and the callback follows either branch.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildDiplomacyDelete")]
    public class GuildDiplomacyDelete : global::Project.Network.Http.ProtocolBase
    {
        public long m_GuildID;
        /// <summary>
        /// Not sent to the server. It only tells MyGuildDiplomacyUpdate which kind of relation to
        /// update, so the caller must set it to match m_GuildID.
        /// </summary>
        public GLEnum.GuildDiplomacyReqType m_Type;

        public GuildDiplomacyDelete()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2241;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"RGuildID", this.m_GuildID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildDiplomacyDeleteCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.DeleteResCode = dataDict.GetIntValue("DeleteResCode");

            if (cb_data.DeleteResCode == 0)
            {
                DM.Inst.GuildData.MyGuildDiplomacyUpdate(m_Type, m_GuildID);
            }
            else
            {
                // On any failure only the reset callback is raised; the diplomacy data held here
                // stays as it was.
                DM.Inst.GuildData.MyGuildDiplomacyReset();
            }
            this.m_CallBack.Invoke(cb_data);
        }
    }
}

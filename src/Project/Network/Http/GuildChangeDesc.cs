/*
 * Sends a request to change the guild description. When the server returns a zero ChangeResCode,
 * the same text is copied into the cached own-guild data and into the callback data. The text
 * stored locally is read from m_Description after the reply arrives, not from the response, so the
 * field must stay unchanged until then.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildChangeDesc")]
    public class GuildChangeDesc : global::Project.Network.Http.ProtocolBase
    {
        public string m_Description;

        public GuildChangeDesc()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2218;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"Description", this.m_Description},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildChangeDescCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.ChangeResCode = dataDict.GetIntValue("ChangeResCode");

            if (cb_data.ChangeResCode == 0)
            {
                // 정상처리
                DM.Inst.GuildData.MyGuild.Description = this.m_Description;

                // 콜백 처리에서 내길드 정보 처리
                cb_data.Description = this.m_Description;
            }

            // The callback runs after the local update, so it sees the new description. It also
            // runs on failure, and Description is then never assigned.
            this.m_CallBack.Invoke(cb_data);
        }
    }
}

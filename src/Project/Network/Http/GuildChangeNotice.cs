/*
 * Sends new guild notice text. On a zero ChangeResCode, the same text is stored on the cached own
 * guild and MyGuildNoticeUpdate is called, not MyGuildDataUpdate as the name and mark changes use.
 * The callback is always invoked afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildChangeNotice")]
    public class GuildChangeNotice : global::Project.Network.Http.ProtocolBase
    {
        /// <summary>
        /// This field is read twice: once for the packet and again in ProcessResponse as the value
        /// to store. The stored text comes from here, not from the response.
        /// </summary>
        public string m_Notice;

        public GuildChangeNotice()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2219;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"Notice", this.m_Notice},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildChangeNoticeCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.ChangeResCode = dataDict.GetIntValue("ChangeResCode");

            if (cb_data.ChangeResCode == 0)
            {
                // 정상처리
                DM.Inst.GuildData.MyGuild.Notice = this.m_Notice;

                DM.Inst.GuildData.MyGuildNoticeUpdate();
            }

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

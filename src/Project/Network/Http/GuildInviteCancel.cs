/*
 * Withdraws an invitation sent to a user. A zero CancelResCode triggers MyGuildDataUpdate. No
 * cached list is edited here directly, and the callback always runs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildInviteCancel")]
    public class GuildInviteCancel : global::Project.Network.Http.ProtocolBase
    {
        /// <summary>
        /// Sent under the InviteeUserID key and not read again after the packet is built.
        /// </summary>
        public long m_MemberUserID;
        
        public GuildInviteCancel()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2230;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"InviteeUserID", this.m_MemberUserID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildInviteCancelCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.CancelResCode = dataDict.GetIntValue("CancelResCode");

            // A non-zero CancelResCode skips the refresh and leaves the callback to react.
            if(cb_data.CancelResCode == 0)
            {
                // 길드 데이터 갱신
                DM.Inst.GuildData.MyGuildDataUpdate();
            }

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

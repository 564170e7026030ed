/*
 * Answers a pending diplomacy request from another guild with approve or refuse. Only an approval
 * with a zero ApproveResCode changes the cached own guild: the relation is added or removed
 * according to m_DiplomacyStatus. A Dependency approval also records the other guild as
 * MasterGuildID and stores the DiplomacyTime parsed from the response, then calls
 * MyGuildDataUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildDiplomacyApprove")]
    public class GuildDiplomacyApprove : global::Project.Network.Http.ProtocolBase
    {
        /// <summary>
        /// Used only when applying a success locally. The packet sends just the guild id and the
        /// approve flag, so the caller must set this to match the request being answered.
        /// </summary>
        public GLEnum.GuildDiplomacyStatus m_DiplomacyStatus;
        public long m_GuildID;
        public bool m_ApproveFlag;

        public GuildDiplomacyApprove()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2242;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},

                {"SGuildID", this.m_GuildID},
                {"ApproveFlag", this.m_ApproveFlag},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildDiplomacyApproveCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.ApproveResCode = dataDict.GetIntValue("ApproveResCode");
            cb_data.ApproveFlag = this.m_ApproveFlag;

            // A refusal goes straight to the callback, even when ApproveResCode is zero.
            if (this.m_ApproveFlag && cb_data.ApproveResCode == 0)
            {
                var my_guild_data = DM.Inst.GuildData.MyGuild;

                switch (m_DiplomacyStatus)
                {
                    case GLEnum.GuildDiplomacyStatus.Alliance:
                    case GLEnum.GuildDiplomacyStatus.Peace:
                    case GLEnum.GuildDiplomacyStatus.Dependency:
                        my_guild_data.AddGuildDiplomacy(this.m_GuildID, this.m_DiplomacyStatus);
                        break;
                    // Armistice drops the stored relation with m_GuildID instead of adding one.
                    // Any status not listed leaves the relations unchanged.
                    case GLEnum.GuildDiplomacyStatus.Armistice:
                        my_guild_data.RemoveGuildDiplomacy(this.m_GuildID);
                        break;
                }

                // Dependency is handled twice. The switch above adds the relation, and this block
                // then sets the master guild and the timestamp before MyGuildDataUpdate.
                if(this.m_DiplomacyStatus == GLEnum.GuildDiplomacyStatus.Dependency)
                {
                    my_guild_data.MasterGuildID = this.m_GuildID;
                    my_guild_data.SlaveDiplomacyTime = GL.Inst.TimeMgr.ParseExact(dataDict.GetStringValue("DiplomacyTime"));
                    // 길드 데이터 갱신
                    DM.Inst.GuildData.MyGuildDataUpdate();
                }
            }

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

/*
 * Creates a guild from a name, description and mark ID and reports the general and creation result
 * codes. It refreshes the dia count from the reply whatever CreateResCode is.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/CreateGuild")]
    public class CreateGuild : ProtocolBase {
        public string m_GuildName;
        public string m_Description;
        public int m_markID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 2210;
            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "GuildName", m_GuildName },
                { "Description", m_Description },
                { "MarkID", m_markID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            CreateGuildCBData returnData = new CreateGuildCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.CreateResCode = JsonUtil.GetIntValue(dataDict, "CreateResCode");

            // No guild data is stored here; only the dia count is taken from the reply, and this
            // happens before the callback, so the caller already sees the updated count.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            m_CallBack(returnData);
        }
    }
}

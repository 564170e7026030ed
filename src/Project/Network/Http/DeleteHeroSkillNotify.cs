/*
 * Sends a list of skill notification IDs to delete and returns only ResCode; local notification
 * data is not changed here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/DeleteHeroSkillNotify")]
    public class DeleteHeroSkillNotify : ProtocolBase {
        public List<long> m_SkillNotifyIDList;
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1276;

            // The list object itself is placed in the packet, so whatever it contains when the
            // packet is serialized is what gets sent.
            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "SkillNotifyIDList", m_SkillNotifyIDList }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            DeleteHeroSkillNotifyCBData returnData = new DeleteHeroSkillNotifyCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            m_CallBack(returnData);
        }
    }
}

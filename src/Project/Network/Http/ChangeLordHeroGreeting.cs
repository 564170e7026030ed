/*
 * Sends new greeting text under "LordHeroGreeting" and returns the general and change result codes
 * through the callback; no local state is changed here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ChangeLordHeroGreeting")]
    public class ChangeLordHeroGreeting : ProtocolBase {
        public string m_LordHeroGreeting;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1264;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "LordHeroGreeting", m_LordHeroGreeting }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            ChangeLordHeroGreetingCBData returnData = new ChangeLordHeroGreetingCBData();

            // Both codes are passed on unread, so deciding what a nonzero ChangeResCode means is
            // left to the caller.
            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.ChangeResCode = JsonUtil.GetIntValue(dataDict, "ChangeResCode");

            m_CallBack(returnData);
        }
    }
}

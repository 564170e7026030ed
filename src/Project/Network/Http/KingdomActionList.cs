using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Every kingdom action of the user and those aimed at the user, read as KingdomActionCheck reads them.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomActionList")]
    public class KingdomActionList : ActionProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1405;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomActionListCBData cbData = new KingdomActionListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.Inst.UserInfoData.ExtractKingdomActionData(dataDict);

            m_CallBack(cbData);
        }
    }
}

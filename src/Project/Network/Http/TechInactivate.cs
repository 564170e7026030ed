/*
 * Sends header 1222 with m_TechType to switch a technology on or off. The reply's ResCode and
 * InactivateResCode go into TechInactivateCBData, while the tech levels are deserialised straight
 * into the current territory's data. That happens before m_CallBack runs, so the callback already
 * sees the new levels.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Switches a researched technology on or off; the reply carries the tech levels with their inactive flags.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TechInactivate")]
    public class TechInactivate : ProtocolBase {
        public int m_TechType;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1222;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "TechType", m_TechType }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TechInactivateCBData cbData = new TechInactivateCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.InactivateResCode = JsonUtil.GetIntValue(dataDict, "InactivateResCode");

            // Uses CurrTerritoryData as it is when the reply arrives, not when the request was
            // made.
            TerritoryDataSerializer.JsonDeserializeTechLevelData(dataDict, DM.Inst.UserInfoData.CurrTerritoryData);

            m_CallBack(cbData);
        }
    }
}

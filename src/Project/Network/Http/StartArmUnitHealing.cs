/*
 * Sends protocol 1232 with a unit type and a healing count. It returns HealingResCode along with
 * the count that was requested. Resource data is extracted from every reply. Arm unit data and
 * injured arm unit data are extracted only when HealingResCode is 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Heals injured arm units of the current territory.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/StartArmUnitHealing")]
    public class StartArmUnitHealing : ProtocolBase {
        public int m_UnitType;
        public long m_HealingCount;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1232;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "UnitType", m_UnitType },
                { "HealingCount", m_HealingCount }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            StartArmUnitHealingCBData cbData = new StartArmUnitHealingCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.HealingResCode = JsonUtil.GetIntValue(dataDict, "HealingResCode");
            // Copied from the request, not from the reply, so a handler can report the count it
            // asked for even when healing failed.
            cbData.HealingCount = m_HealingCount;

            // This runs before the result check, so a failed request still applies the reply's
            // resource data.
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            // Only on success do the healthy and injured arm unit counts from the reply get
            // extracted, in that order.
            if (cbData.HealingResCode == 0) {
                DM.TerritoryDataExtractor.ExtractArmUnitData(dataDict);
                DM.TerritoryDataExtractor.ExtractArmUnitInjuredData(dataDict);
            }

            m_CallBack(cbData);
        }
    }
}

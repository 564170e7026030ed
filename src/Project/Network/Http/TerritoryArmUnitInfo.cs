/*
 * Sends header 1243 with m_UnitType. The reply first updates the drill data for that unit type,
 * keyed by the field rather than by a reply value, and then the arm unit data in
 * DM.TerritoryDataExtractor. After that m_CallBack runs with ResCode only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// One arm unit drill of the current territory, asked when it should have finished.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryArmUnitInfo")]
    public class TerritoryArmUnitInfo : ProtocolBase {
        public int m_UnitType;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1243;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "UnitType", m_UnitType }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryArmUnitInfoCBData cbData = new TerritoryArmUnitInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractArmUnitDrillData(m_UnitType, dataDict);
            DM.TerritoryDataExtractor.ExtractArmUnitData(dataDict);

            m_CallBack(cbData);
        }
    }
}

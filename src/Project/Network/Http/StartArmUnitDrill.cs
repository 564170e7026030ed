/*
 * Sends protocol 1231 with a unit type and a drill count, and returns DrillResCode. The drill data
 * for m_UnitType and the resource data are extracted from every reply. When DrillResCode is 0, the
 * hiring hero line data is also extracted and TerritoryBuildingStatusChanged is called. The
 * callback runs after all of this, so handlers see the territory data already updated.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Starts drilling arm units in the current territory.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/StartArmUnitDrill")]
    public class StartArmUnitDrill : ProtocolBase {
        public int m_UnitType;
        /// <summary>
        /// A long, sent under the DrillCount key without any range check here.
        /// </summary>
        public long m_DrillCount;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1231;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "UnitType", m_UnitType },
                { "DrillCount", m_DrillCount }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            StartArmUnitDrillCBData cbData = new StartArmUnitDrillCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            // Only 0 enables the extra updates below; every other value is treated the same way.
            cbData.DrillResCode = JsonUtil.GetIntValue(dataDict, "DrillResCode");

            // Drill data and resources are applied whatever the result.
            DM.TerritoryDataExtractor.ExtractArmUnitDrillData(m_UnitType, dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            if (cbData.DrillResCode == 0) {
                // Hiring hero line data is extracted only for a successful drill.
                DM.TerritoryDataExtractor.ExtractHiringHeroLineData(dataDict);
                // Called after both extractions, so it runs once the reply's data has been
                // applied.
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
            }

            m_CallBack(cbData);
        }
    }
}

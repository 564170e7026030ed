/*
 * Sends protocol 1247 with a hired hero ID and a healing type, and returns HealingResCode. There
 * is no success branch. ExtractDiaCount, the resource data and the hero healing list are applied
 * from every reply before the callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Starts healing an injured hero in the temple.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/StartHeroHealing")]
    public class StartHeroHealing : ProtocolBase {
        /// <summary>
        /// Sent under the HiredID key.
        /// </summary>
        public long m_HeroHiredID;
        /// <summary>
        /// Sent as a plain int; its value is not checked here.
        /// </summary>
        public int m_HealingType;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1247;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "HiredID", m_HeroHiredID },
                { "HealingType", m_HealingType }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            StartHeroHealingCBData cbData = new StartHeroHealingCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            // This is only reported to the callback; none of the extraction below depends on it.
            cbData.HealingResCode = JsonUtil.GetIntValue(dataDict, "HealingResCode");

            // Diamonds, resources and the healing list are applied whatever the result.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.TerritoryDataExtractor.ExtractHeroHealingDataList(dataDict);

            m_CallBack(cbData);
        }
    }
}

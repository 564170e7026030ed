/*
 * Sends protocol 1414 with a kingdom, a land, a unit type and a unit count, and returns
 * RecruitResCode in KingdomVilRecruitCBData. Resource data is extracted from every reply. Only
 * when RecruitResCode is 0 are the reply's arm units deserialized into m_VilTerritoryData and
 * extracted into the user's land entry for m_KingdomID and m_LandID. The callback then runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Recruits arm units of a village into the land the user holds there.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomVilRecruit")]
    public class KingdomVilRecruit : ProtocolBase {
        public long m_KingdomID;
        public GLEnum.KingdomLandIndex m_LandID;
        /// <summary>
        /// Sent as a plain int, with no conversion, unlike LandID.
        /// </summary>
        public int m_UnitType;
        public long m_UnitCount;
        /// <summary>
        /// This field is never sent. It is only the object that the success path deserializes the
        /// arm units into, so the caller sets it before sending.
        /// </summary>
        public TerritoryData m_VilTerritoryData;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1414;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "KingdomID", m_KingdomID },
                { "LandID", (int)m_LandID },
                { "UnitType", m_UnitType },
                { "UnitCount", m_UnitCount }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomVilRecruitCBData cbData = new KingdomVilRecruitCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.RecruitResCode = JsonUtil.GetIntValue(dataDict, "RecruitResCode");

            // This runs before the result check, so a failed recruit still applies the reply's
            // resource data.
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            if (cbData.RecruitResCode == 0) {
                // The reply's arm unit data goes into the caller's village TerritoryData first.
                // The user's land entry, keyed by this request's kingdom and land, is updated
                // after it.
                TerritoryDataSerializer.JsonDeserializeArmUnitData(dataDict, m_VilTerritoryData);
                DM.Inst.UserInfoData.ExtractUserTerrKLandArmUnitData(m_KingdomID, m_LandID, dataDict);
            }

            m_CallBack(cbData);
        }
    }
}

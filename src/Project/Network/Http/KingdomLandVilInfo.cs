/*
 * Fetches the village territory on one kingdom land and hands it to the caller in the callback
 * data rather than storing it. VilTerritoryData is filled only when VilInfoResCode is 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// The village territory on a kingdom land, which the recruiting popup takes its units from.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomLandVilInfo")]
    public class KingdomLandVilInfo : ProtocolBase {
        public long m_KingdomID;
        public GLEnum.KingdomLandIndex m_LandID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1413;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "KingdomID", m_KingdomID },
                { "LandID", (int)m_LandID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomLandVilInfoCBData cbData = new KingdomLandVilInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.VilInfoResCode = JsonUtil.GetIntValue(dataDict, "VilInfoResCode");

            // On a non-zero VilInfoResCode the callback gets VilTerritoryData as null, so handlers
            // check the code first.
            if (cbData.VilInfoResCode == 0)
                cbData.VilTerritoryData = TerritoryDataSerializer.DoJsonDeserialize(dataDict);

            m_CallBack(cbData);
        }
    }
}

/*
 * Demolishes the building on one land slot and reads resources from every reply. On a zero
 * DestroyResCode it also refreshes hiring hero line data, removes the land entry and signals a
 * building status change.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/DestroyConstruction")]
    public class DestroyConstruction : ProtocolBase {
        public GLEnum.TerritoryLandIndex m_LandID;
        public GLEnum.BuildingType m_BuildingType;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1212;

            // Only the land ID is sent, as the integer value of the land index enum.
            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "LandID", (int)m_LandID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            DestroyConstructionCBData returnData = new DestroyConstructionCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.ConstResCode = JsonUtil.GetIntValue(dataDict, "DestroyResCode");

            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            // Line data and land removal come before TerritoryBuildingStatusChanged, so the signal
            // goes out after the territory has dropped the land.
            if (returnData.ConstResCode == 0) {
                DM.TerritoryDataExtractor.ExtractHiringHeroLineData(dataDict);
                DM.TerritoryDataExtractor.RemoveLandData(m_LandID);
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
            }

            m_CallBack(returnData);
        }
    }
}

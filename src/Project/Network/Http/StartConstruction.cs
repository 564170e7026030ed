/*
 * Sends protocol 1211 with a land index and a building type, and returns ConstResCode. Land data
 * and resource data are extracted from every reply. When ConstResCode is 0, it also extracts
 * hiring hero line data, calls TerritoryBuildingStatusChanged, and sets a Building action time in
 * NotifyMgr. ExtractLandData is called before GetLandData reads the same land index from
 * CurrTerritoryData. The callback runs last.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Starts building (or upgrading) the given building on a land of the current territory.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/StartConstruction")]
    public class StartConstruction : ProtocolBase {
        public GLEnum.TerritoryLandIndex m_LandID;
        public GLEnum.BuildingType m_BuildingType;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1211;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "LandID", (int)m_LandID },
                { "BuildingType", (int)m_BuildingType }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            StartConstructionCBData cbData = new StartConstructionCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            // Only 0 triggers the success branch. Any other value still gets the land and resource
            // extraction above.
            cbData.ConstResCode = JsonUtil.GetIntValue(dataDict, "ConstResCode");

            // Land and resources are applied whatever the result.
            DM.TerritoryDataExtractor.ExtractLandData(m_LandID, dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            if (cbData.ConstResCode == 0) {
                DM.TerritoryDataExtractor.ExtractHiringHeroLineData(dataDict);
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();

                // The finish notification of the started construction.
                TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
                // Reads the land by the same m_LandID that was sent, from the current territory.
                TerritoryData.LandData landData = territoryData.GetLandData(m_LandID);
                // The notification is keyed by the building type as an int and the territory name.
                // Its timing comes from the land's BuildStartTime and BuildReqTime.
                GL.Inst.NotifyMgr.SetActionTime(GLEnum.CompleteType.Building, (int)m_BuildingType, territoryData.Name, landData.BuildStartTime, landData.BuildReqTime);
            }

            m_CallBack(cbData);
        }
    }
}

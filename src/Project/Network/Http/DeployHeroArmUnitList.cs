/*
 * Assigns arm units to a hired hero. Each entry of m_ArmUnitDict is sent as a unit type and count,
 * and on a zero DeployResCode the territory applies both the deployed and unset dictionaries
 * locally, then fires ArmUnitCountUpdatedCallBack when one is registered.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/DeployHeroArmUnitList")]
    public class DeployHeroArmUnitList : ProtocolBase {
        public long m_HeroHiredID;
        public Dictionary<int, long> m_ArmUnitDict;
        public Dictionary<int, long> m_UnsetUnitDict;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1274;

            Dictionary<string, object> requestBodyDict = new Dictionary<string, object>();

            // A dictionary of {3: 50, 7: 20} becomes two entries, each with UnitType and
            // UnitCount, listed under "ArmUnitList". m_UnsetUnitDict is used only by the local
            // update after success.
            List<object> unitList = new List<object>();
            Dictionary<string, object> tmpDict = null;
            foreach (var deployUnit in m_ArmUnitDict) {
                tmpDict = new Dictionary<string, object>();
                tmpDict.Add("UnitType", deployUnit.Key);
                tmpDict.Add("UnitCount", deployUnit.Value);
                unitList.Add(tmpDict);
            }

            requestBodyDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
            requestBodyDict.Add("HiredID", m_HeroHiredID);
            requestBodyDict.Add("ArmUnitList", unitList);
            return requestBodyDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            DeployHeroArmUnitListCBData returnData = new DeployHeroArmUnitListCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.DeployResCode = JsonUtil.GetIntValue(dataDict, "DeployResCode");

            if (returnData.DeployResCode == 0) {
                DM.Inst.UserInfoData.CurrTerritoryData.DeployHeroArmUnitList(m_HeroHiredID, m_ArmUnitDict, m_UnsetUnitDict);
                // The null check lets the deploy complete when no listener is registered.
                if (DM.Inst.UserInfoData.CurrTerritoryData.ArmUnitCountUpdatedCallBack != null) {
                    DM.Inst.UserInfoData.CurrTerritoryData.ArmUnitCountUpdatedCallBack();
                }
            }

            m_CallBack(returnData);
        }
    }
}

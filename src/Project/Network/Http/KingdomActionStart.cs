/*
 * Starts a kingdom action from m_ActionReqData and applies the reply to the local user and
 * territory data. MakeSendingPacket flattens the request: each arm unit type becomes a
 * UnitType/UnitCount pair, and a missing start territory or target land is sent as -1.
 * ProcessResponse copies ResCode and ActionResCode into the callback data. It then refreshes the
 * action list, dispatching hired IDs, resources, arm units and territory heroes from the same
 * reply, all before m_CallBack runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Starts a kingdom action (attack, dispatch, exploration ...) from the current territory.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomActionStart")]
    public class KingdomActionStart : ActionProtocolBase {
        /// <summary>
        /// Set before the packet is built, since MakeSendingPacket reads its members directly.
        /// </summary>
        public KingdomActionData.ReqData m_ActionReqData;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1406;

            KingdomActionData.ReqData reqData = m_ActionReqData;

            // One entry per listed unit type; for example, type 3 with count 20 becomes {UnitType:
            // 3, UnitCount: 20}.
            List<Dictionary<string, object>> armUnitList = new List<Dictionary<string, object>>();
            foreach (int unitType in reqData.GetArmUnitTypeList()) {
                armUnitList.Add(new Dictionary<string, object>() { { "UnitType", unitType }, { "UnitCount", reqData.GetArmUnitCount(unitType) } });
            }

            // Null-conditional reads send -1 for TerritoryID, KingdomID and LandID when the start
            // territory or target land is absent. The (int?) cast lets the enum land index take
            // that fallback.
            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "ActionType", (int)reqData.ActionType },
                // A recall (DispatchBack) names only its heroes: no start territory, no target land.
                { "TerritoryID", reqData.StartTerritory?.TerritoryID ?? -1 },
                { "KingdomID", reqData.TargetLandData?.Kingdom.KingdomID ?? -1 },
                { "LandID", (int?)reqData.TargetLandData?.LandIndex ?? -1 },
                { "GoldCount", reqData.GoldCount },
                { "FoodCount", reqData.FoodCount },
                { "WoodCount", reqData.WoodCount },
                { "IronCount", reqData.IronCount },
                { "LordHeroHiredID", reqData.LordHeroHiredID },
                { "HiredIDList", reqData.HeroHiredIDList },
                { "ArmUnitList", armUnitList },
                { "Value", reqData.Value }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomActionStartCBData cbData = new KingdomActionStartCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ActionResCode = JsonUtil.GetIntValue(dataDict, "ActionResCode");

            // Resources, units and heroes leave the territory with the action.
            DM.Inst.UserInfoData.ExtractKingdomActionData(dataDict);
            DM.Inst.UserInfoData.ExtractDispatchingHiredIDData(dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.TerritoryDataExtractor.ExtractArmUnitData(dataDict);
            DM.TerritoryDataExtractor.ExtractTerritoryHeroList(dataDict);

            // Runs after every extraction, so handlers see the updated user and territory data.
            m_CallBack(cbData);
        }
    }
}

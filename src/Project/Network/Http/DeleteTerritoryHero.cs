/*
 * Dismisses a hired hero from the current territory. On success it records the hero's ID and level
 * as collected, when the hero is found locally, and then unhires it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/DeleteTerritoryHero")]
    public class DeleteTerritoryHero : ProtocolBase {
        public long m_HeroHiredID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1262;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "HiredID", m_HeroHiredID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            DeleteTerritoryHeroCBData returnData = new DeleteTerritoryHeroCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.DeleteResCode = JsonUtil.GetIntValue(dataDict, "DeleteResCode");

            if (returnData.DeleteResCode == 0) {
                TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
                TerritoryHeroData heroData = territoryData.GetHeroData(m_HeroHiredID);
                // The lookup comes before UnhireHero so the ID and level are read while the hero
                // is still in the territory. A null lookup skips only the collection record, and
                // the unhire still happens.
                if(heroData != null) {
                    DM.Inst.AddCollectedHero(heroData.ID, heroData.Level);
                }
                territoryData.UnhireHero(m_HeroHiredID);
            }

            m_CallBack(returnData);
        }
    }
}

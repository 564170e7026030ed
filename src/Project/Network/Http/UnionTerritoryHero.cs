/*
 * Asks the server to merge a list of hired heroes into one target hero in the current territory.
 * On success the target's level, stat bonuses, experience and hit points are overwritten from the
 * reply, and each listed hero is recorded as collected and then unhired locally. Both hero fields
 * are read again when the reply is handled, so they must keep the values that were sent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/UnionTerritoryHero")]
    public class UnionTerritoryHero : ProtocolBase
    {
        public long m_TargetHeroHiredID;
        public List<long> m_UnionHeroHiredIDList; // null일 수 없음

        public UnionTerritoryHero() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 11263; //HttpHeaderDefine.UNION_TERRITORY_HERO;

            Dictionary<string, object> dataDict = new Dictionary<string, object>();
            dataDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
            dataDict.Add("TargetHiredID", m_TargetHeroHiredID);

            // The ids are copied into a new List<object>, so a null field sends an empty list
            // under UnionHiredIDList and the key is still present.
            List<object> unionHeroHiredIDList = new List<object>();
            if (m_UnionHeroHiredIDList != null)
            {
                foreach (long unionHeroHiredID in m_UnionHeroHiredIDList)
                {
                    unionHeroHiredIDList.Add(unionHeroHiredID);
                }
            }
            dataDict.Add("UnionHiredIDList", unionHeroHiredIDList);

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            UnionTerritoryHeroCBData proxyData = new UnionTerritoryHeroCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            proxyData.UnionResCode = JsonUtil.GetIntValue(dataDict, "UnionResCode");
            // Local hero state changes only when UnionResCode is 0; any other value leaves the
            // territory as it was, and the callback still fires.
            if (proxyData.UnionResCode == 0)
            {
                // CurrTerritoryData is used without a null check, so a current territory must
                // exist when a success reply is handled.
                TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;

                TerritoryHeroData heroData = territoryData.GetHeroData(m_TargetHeroHiredID);
                // A target that is not found in the current territory is skipped, but the union
                // heroes below are still removed.
                if (heroData != null)
                {
                    heroData.Level = JsonUtil.GetIntValue(dataDict, "Level");
                    heroData.StrengthPlus = JsonUtil.GetIntValue(dataDict, "StrengthPlus");
                    heroData.IntelligencePlus = JsonUtil.GetIntValue(dataDict, "IntelligencePlus");
                    heroData.DexterityPlus = JsonUtil.GetIntValue(dataDict, "DexterityPlus");
                    heroData.ConditionPlus = JsonUtil.GetIntValue(dataDict, "ConditionPlus");
                    heroData.CharmPlus = JsonUtil.GetIntValue(dataDict, "CharmPlus");
                    heroData.LuckPlus = JsonUtil.GetIntValue(dataDict, "LuckPlus");
                    heroData.LeadershipPlus = JsonUtil.GetIntValue(dataDict, "LeadershipPlus");
                    heroData.StatesmanshipPlus = JsonUtil.GetIntValue(dataDict, "StatesmanshipPlus");
                    heroData.ExpPoint = JsonUtil.GetLongValue(dataDict, "ExpPoint");
                    heroData.HitPoint = JsonUtil.GetIntValue(dataDict, "HitPoint");
                }

                if (m_UnionHeroHiredIDList != null)
                {
                    foreach (long unionHeroHiredID in m_UnionHeroHiredIDList)
                    {
                        TerritoryHeroData unionHeroData = territoryData.GetHeroData(unionHeroHiredID);
                        if (unionHeroData != null)
                        {
                            // ID and Level are read before UnhireHero runs, so the collected
                            // record gets the hero's values from before its removal.
                            DM.Inst.AddCollectedHero(unionHeroData.ID, unionHeroData.Level);
                        }

                        // UnhireHero is called for every listed id, including ids that GetHeroData
                        // did not find.
                        territoryData.UnhireHero(unionHeroHiredID);
                    }
                }
            }

            m_CallBack((CommonCBData)proxyData);
        }
    }
}

/*
 * Asks the server to set the temple hero by hired ID, then refreshes the dia count from every
 * reply and stores temple hero data only when TempleHeroResCode is zero.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ChangeTempleHero")]
    public class ChangeTempleHero : ProtocolBase {
        public long m_TargetHeroHiredID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1266;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "TempleHero", m_TargetHeroHiredID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            ChangeTempleHeroCBData returnData = new ChangeTempleHeroCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            // The change result is read from "TempleHeroResCode", not from "ChangeResCode" as in
            // the neighbouring change protocols.
            returnData.ChangeResCode = JsonUtil.GetIntValue(dataDict, "TempleHeroResCode");

            // This runs before the result check, so the dia count is refreshed even when the
            // change fails.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            if (returnData.ChangeResCode == 0) {
                DM.TerritoryDataExtractor.ExtractTempleHero(m_TargetHeroHiredID, dataDict);
            }

            m_CallBack(returnData);
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Deployed, dispatched and healing heroes of the current territory, plus the summary of every
    /// territory of the user (TerritorySimpleData) that the hero popups show.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryHeroListAll")]
    public class TerritoryHeroListAll : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1246;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryHeroListAllCBData cbData = new TerritoryHeroListAllCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractTerritoryHeroList(dataDict);
            DM.TerritoryDataExtractor.ExtractDispatchHeroList(dataDict);
            DM.TerritoryDataExtractor.ExtractHeroHealingDataList(dataDict);

            cbData.TerritorySimpleData = new TerritorySimpleData();
            cbData.TerritorySimpleData.ExtractTerritorySimpleData(dataDict);

            m_CallBack(cbData);
        }
    }
}

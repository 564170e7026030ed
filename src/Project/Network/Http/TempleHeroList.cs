/*
 * Asks for the temple hero list with header 1250 and no arguments. The reply's update count,
 * update time and hero list are extracted into DM, in that order, before m_CallBack runs. The
 * callback data holds only ResCode, so callers read the heroes from DM.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Heroes offered for hire in the temple.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TempleHeroList")]
    public class TempleHeroList : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1250;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TempleHeroListCBData cbData = new TempleHeroListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.TerritoryDataExtractor.ExtractTempleHeroUpdateCount(dataDict);
            DM.Inst.UserInfoData.ExtractTempleHeroUpdateTimeData(dataDict);
            DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

            m_CallBack(cbData);
        }
    }
}

/*
 * Requests the territory's kingdom information with a packet carrying only the protocol ID.
 * Whatever ResCode is, it writes KingdomType and UserRankingPoint into UserInfoData and passes the
 * reply to the territory extractor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/CheckTerrKingdomType")]
    public class CheckTerrKingdomType : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1203;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            CheckTerrKingdomTypeCBData returnData = new CheckTerrKingdomTypeCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // The integer is cast straight to GLEnum.KingdomType with no range check, so a number
            // outside the enum becomes an unnamed enum value rather than an error.
            DM.Inst.UserInfoData.KingdomType = (GLEnum.KingdomType)JsonUtil.GetIntValue(dataDict, "KingdomType");
            DM.Inst.UserInfoData.UserRankingPoint = JsonUtil.GetLongValue(dataDict, "UserRankingPoint");

            DM.TerritoryDataExtractor.ExtractTerritoryKingdomData(dataDict);

            m_CallBack(returnData);
        }
    }
}

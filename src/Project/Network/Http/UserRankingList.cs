/*
 * Fetches one page of user rankings for one ranking type. The type goes out as its int value along
 * with the page index. The reply's per-page count and total user count go to the callback, and the
 * entries go to the user info data under the same type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/UserRankingList")]
    public class UserRankingList : ProtocolBase
    {
        public GLEnum.RankingType m_RankingType; // != GLEnum.RankingType.None
        public long m_PageIndex;

        public UserRankingList() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 11950; //HttpHeaderDefine.USER_RANKIG_LIST;

            Dictionary<string, object> dataDict = new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "RankType", (int)m_RankingType },
                { "PageIndex", m_PageIndex },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            UserRankingListCBData proxyData = new UserRankingListCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            proxyData.CountPerPage = JsonUtil.GetIntValue(dataDict, "RankingCountPerPage");
            proxyData.TotalRankingCount = JsonUtil.GetLongValue(dataDict, "UserCount");

            // m_RankingType is read again here, so it must not change between sending and handling
            // the reply, or the entries would be filed under another type.
            DM.Inst.UserInfoData.ExtractUserRankingData(m_RankingType, dataDict);

            m_CallBack((CommonCBData)proxyData);
        }
    }
}

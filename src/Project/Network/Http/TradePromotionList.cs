/*
 * Fetches one page of trade promotions: m_PageIndex goes out in the request, and the reply carries
 * the page size, the total count and the promotion entries. The counts travel on the callback
 * data, and the entries go to the territory extractor filed under the page index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/TradePromotionList")]
    public class TradePromotionList : ProtocolBase
    {
        public long m_PageIndex;

        public TradePromotionList() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1296; //HttpHeaderDefine.TRADE_PROMOTION_LIST;

            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "PageIndex", m_PageIndex },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            TradePromotionListCBData proxyData = new TradePromotionListCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            proxyData.CountPerPage = JsonUtil.GetIntValue(dataDict, "CountPerPage");
            proxyData.TradePromotionCount = JsonUtil.GetLongValue(dataDict, "TradePromotionCount");

            // m_PageIndex is read again here, so it must still hold the requested page when the
            // reply is handled.
            DM.TerritoryDataExtractor.ExtractTradePromotionDataList(m_PageIndex, dataDict);

            m_CallBack((CommonCBData)proxyData);
        }
    }
}

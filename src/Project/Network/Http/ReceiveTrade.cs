/*
 * Collects the proceeds of direct trade m_TradeID with protocol 1293, following the same response
 * steps as the quick sale. On TradeResCode 0 it reports the received gold and preference points,
 * recalculates total trade gold and flags building status as changed. It then always refreshes
 * neighbor trades and territory resources.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/ReceiveTrade")]
    public class ReceiveTrade : ProtocolBase
    {
        public long m_TradeID = 0;

        public ReceiveTrade()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1293;

            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, { "TradeID", m_TradeID } };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            ReceiveTradeCBData resCallBack = new ReceiveTradeCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 응답코드
            // -1 : 직거래장에 등록된 상품이 아님, -2이후 : 기타실패
            resCallBack.TradeResCode = JsonUtil.GetIntValue(dataDict, "TradeResCode");
            // Gold is read as a double and the preference point as an int. Both are set only on
            // success, so any other code leaves them at their default values.
            if (0 == resCallBack.TradeResCode)
            {
                // 수취된 실버골드 
                resCallBack.TradeGoldCount = JsonUtil.GetDoubleValue(dataDict, "TradeGoldCount");
                // 선호도 포인트
                resCallBack.TradePreferPoint = JsonUtil.GetIntValue(dataDict, "PreferPoint");

                // 총 거래 실버골드 
                DM.TerritoryDataExtractor.CalculatorTotalTradeGoldData(dataDict);

                // 영토 빌딩 상태값 저장
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
            }

            // 영토상품 갱신
            DM.TerritoryDataExtractor.ExtractNeighborTradeDataList(dataDict);
            // Runs on every reply, success or not, right after the neighbor trade list is
            // refreshed.
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            m_CallBack(resCallBack);
        }
    }
}

using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageGift")]    
    public class MessageGift : ProtocolBase
    {
        public long m_MessageID = 0;
        public int m_MessageKeepFlag = 0;

        public MessageGift()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2003;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, 
                { "MessageID", m_MessageID},
                { "MessageKeepFlag", m_MessageKeepFlag}
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageGiftCBData resCallBack = new MessageGiftCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            resCallBack.GiftResCode = JsonUtil.GetIntValue(dataDict, "GiftResCode");
            // The gift is marked received, and HiredLogID read, only when GiftResCode is 0.
            // Otherwise HiredLogID keeps its default value.
            if (0 == resCallBack.GiftResCode)
            {
                // 받은 쪽지의 리워드 수령 상태변경
                DM.Inst.UserInfoData.ExtractUserMessageGiftReceive(m_MessageID);

                // 관련 고용단이 있을시 리턴 받음
                resCallBack.HiredLogID = JsonUtil.GetLongValue(dataDict, "HiredLogID");
            }

            // 영토 상 특수아이템 사용 정보
            DM.TerritoryDataExtractor.ExtractItemUsingDataListOnly(dataDict);

            // 고용단장 단장별 아이템 착용 현황
            // 랜덤뽑기 보상시 들어 올 수 있음
            DM.TerritoryDataExtractor.ExtractHeroItemDataList(dataDict);
            // 고용단장 단장별 아이템 착용 현황 갱신
            DM.Inst.UserInfoData.CurrTerritoryData.SetNewHeroItemUIData();


            m_CallBack(resCallBack);
        }
    }
}

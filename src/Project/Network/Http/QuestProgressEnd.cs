using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/QuestProgressEnd")]    
    public class QuestProgressEnd : ProtocolBase
    {
        public long m_OrderedID = 0;

        public QuestProgressEnd()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1611;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, 
                { "OrderedID", m_OrderedID} 
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            QuestProgressEndCBData resCallBack = new QuestProgressEndCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 리스폰스 코드값
            // 0 : 진행 완료
            // -1 : 의뢰 코드 오류
            // -2 : 보상 완료
            // -4 : 진행 종료되지 않음
            resCallBack.QuestResCode = JsonUtil.GetIntValue(dataDict, "QuestResCode");
            // Rewards come from the locally held quest mission data, not from the reply, so the
            // quest must already be in user data. A missing entry would throw here.
            if (0 == resCallBack.QuestResCode)
            {
                // 퀘스트 완료 보상 수령
                UserQuestData userQuestData = DM.Inst.UserInfoData.GetUserQuestData(m_OrderedID);
                // Rewards are applied before ExtractUserQuestEndData, while the quest entry still
                // holds its mission data.
                DM.Inst.UserInfoData.ExtractCommonRewardData(userQuestData.MissionData.GetCommonRewardDataList());

                // 보상으로 받은 고용단 로그 ID
                resCallBack.HiredLogID = JsonUtil.GetLongValue(dataDict, "HiredLogID");
                
            }

            // 유저 의뢰 진행값 갱신
            DM.Inst.UserInfoData.ExtractUserQuestEndData(m_OrderedID, dataDict);

            // 영토 상 특수아이템 사용 정보
            DM.TerritoryDataExtractor.ExtractItemUsingDataListOnly(dataDict);

            // 고용단장 단장별 아이템 착용 현황
            // 랜덤뽑기 보상시 들어 올 수 있음
            DM.TerritoryDataExtractor.ExtractHeroItemDataList(dataDict);

            m_CallBack(resCallBack);
        }
    }
}

/*
 * Finishes an in-progress shrine quest identified by m_OrderedID. On a SUCCESS quest code, the
 * quest's common rewards are added to user data and the hired hero log ID is read. The land named
 * by LandID is then extracted again before the building status change is signalled. For every
 * reply, the quest end data and item using data are extracted afterwards, and m_CallBack runs
 * last.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineQuestProgressEnd")]
    public class ShrineQuestProgressEnd : ProtocolBase {

        public long m_OrderedID = 0;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_QUEST_PROGRESS_END;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"OrderedID", m_OrderedID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            
            ShrineQuestProgressEndCBData out_CBData = new ShrineQuestProgressEndCBData();
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            out_CBData.QuestResCode = Project.JsonUtil.GetIntValue(dataDict, "QuestResCode");
            if (out_CBData.QuestResCode == (int)SHRINE_QUEST_PROGRESS_END_RESULT_CODE.SUCCESS) {
                
                // The quest is looked up before ExtractShrineQuestEndData runs below, so its
                // rewards are read from the data held before this reply is applied.
                UserQuestData t_QuestData = DM.Inst.UserInfoData.GetShrineQuestData(m_OrderedID);
                //신사! 보상 정보를 누적시켜준다.
                DM.Inst.UserInfoData.ExtractCommonRewardData(t_QuestData.MissionData.GetCommonRewardDataList());

                //퀘스트_종료인 경우
                //출정한 영웅 로그 ID
                out_CBData.HiredLogID = JsonUtil.GetLongValue(dataDict, "HiredLogID");

                //종료 완료와 관련 된 토지와 영토 빌딩 변경 데이터
                GLEnum.TerritoryLandIndex out_LandID = (GLEnum.TerritoryLandIndex)JsonUtil.GetIntValue(dataDict, "LandID");
                // The building status change is signalled only after the land data is replaced, so
                // listeners see the new state.
                DM.TerritoryDataExtractor.ExtractLandData(out_LandID, dataDict);                
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();                    
            }

            //신사퀘스트 데이터 추출
            DM.Inst.UserInfoData.ExtractShrineQuestEndData(m_OrderedID, dataDict);

            DM.TerritoryDataExtractor.ExtractItemUsingDataListOnly(dataDict);
            
            m_CallBack(out_CBData);
        }

    }

}

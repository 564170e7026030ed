/*
 * Puts the shrine quest identified by m_OrderedID into progress. The reply's QuestResCode is
 * stored for the callback. The quest data for that ID is extracted from every reply without
 * checking the code first, and then m_CallBack receives both codes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineQuestProgressOrder")]
    public class ShrineQuestProgressOrder : ProtocolBase {

        /// <summary>
        /// Sent as OrderedID and passed again to ExtractShrineQuestData, so the reply is applied to
        /// the same quest.
        /// </summary>
        public long m_OrderedID = 0;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_QUEST_PROGRESS_ORDER;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"OrderedID", m_OrderedID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineQuestProgressOrderCBData out_CBData = new ShrineQuestProgressOrderCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SHRINE_QUEST_PROGRESS_ORDER_RESULT_CODE
            out_CBData.QuestResCode = Project.JsonUtil.GetIntValue(dataDict, "QuestResCode");            
            
            //신사퀘스트 데이터 추출
            DM.Inst.UserInfoData.ExtractShrineQuestData(m_OrderedID, dataDict);

            m_CallBack(out_CBData);
        }

    }

}

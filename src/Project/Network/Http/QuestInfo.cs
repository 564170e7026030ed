/*
 * Refreshes a single quest, identified by m_OrderedID, with protocol 1601. ExtractUserQuestData
 * stores the reply under the same m_OrderedID, so that field must still hold the requested ID when
 * ProcessResponse runs. The callback carries only ResCode.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/QuestInfo")]    
    public class QuestInfo : ProtocolBase
    {
        /// <summary>
        /// Starts at 0 and is sent unchanged, so it must be set before the request is built.
        /// </summary>
        public long m_OrderedID = 0;

        public QuestInfo()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1601;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, 
                { "OrderedID", m_OrderedID} 
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            QuestInfoCBData resCallBack = new QuestInfoCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 의뢰 정보 갱신
            DM.Inst.UserInfoData.ExtractUserQuestData(m_OrderedID, dataDict);

            m_CallBack(resCallBack);
        }
    }
}

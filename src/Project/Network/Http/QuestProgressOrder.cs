/*
 * Moves quest m_OrderedID forward with protocol 1610, sending the progress type as an int. The
 * reply's QuestResCode and the requested progress type are returned to the caller. The quest is
 * refreshed locally from the reply, and a market URL is read under CLIENTMARKETURL_KEYSTRING.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/QuestProgressOrder")]    
    public class QuestProgressOrder : ProtocolBase
    {
        public long m_OrderedID = 0;
        public GLEnum.QuestProgressType m_QuestProgressType;

        public QuestProgressOrder()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1610;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, 
                { "OrderedID", m_OrderedID},
                { "ProgressType", (int)m_QuestProgressType }
            };

        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            QuestProgressOrderCBData resCallBack = new QuestProgressOrderCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            resCallBack.QuestResCode = JsonUtil.GetIntValue(dataDict, "QuestResCode");
            // Copied from the request field, not from the reply, so the caller can tell which
            // progress type this response answers.
            resCallBack.ProgressType = m_QuestProgressType;
            
            // 의뢰 정보 갱신
            DM.Inst.UserInfoData.ExtractUserQuestData(m_OrderedID, dataDict);

            // Read whatever QuestResCode holds, after the local quest data has been updated.
            resCallBack.MarketURL = JsonUtil.GetStringValue(dataDict, CLIENTMARKETURL_KEYSTRING);
            
            m_CallBack(resCallBack);
        }
    }
}

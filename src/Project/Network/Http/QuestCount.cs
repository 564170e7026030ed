/*
 * Fetches the user's quest count with protocol 1602, sending only the header ID. The reply goes to
 * UserInfoData.ExtractUserQuestCount before the callback returns ResCode.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/QuestCount")]    
    public class QuestCount : ProtocolBase
    {
        public QuestCount()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1602;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID } };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            QuestCountCBData resCallBack = new QuestCountCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 유저 의뢰 카운트
            DM.Inst.UserInfoData.ExtractUserQuestCount(dataDict);

            // ResCode is not checked first, so the count extractor also sees failed replies and
            // the callback always fires.
            m_CallBack(resCallBack);
        }
    }
}

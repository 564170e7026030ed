/*
 * Loads the full quest list with protocol 1600. After the list is stored via ExtractUserQuestList,
 * ConfigData.SetNextQuestDate is called to set the next random quest date.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/QuestList")]    
    public class QuestList : ProtocolBase
    {
        public QuestList()
        {
        }
        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1600;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID } };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            QuestListCBData resCallBack = new QuestListCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 의뢰 리스트 처리
            DM.Inst.UserInfoData.ExtractUserQuestList(dataDict);

            // 유저 랜덤의뢰 계약시간 맞추기
            DM.Inst.ConfigData.SetNextQuestDate();

            // Both the stored list and the next quest date are updated before the callback fires,
            // whatever ResCode holds.
            m_CallBack(resCallBack);
        }
    }
}

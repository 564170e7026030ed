/*
 * Asks the server with protocol 2005 for the detail of one battle log from the message box, and
 * lets DM.BattleLogDataExtractor store the reply. m_LogID and m_MessageKeepFlag are sent. All
 * three fields are read again when the reply is processed, so they must keep their request values
 * until then.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MessageBattleLogInfo")]    
    public class MessageBattleLogInfo : ProtocolBase
    {
        public long m_LogID = 0;
        public int m_MessageKeepFlag = 0;
        /// <summary>
        /// Never put into the packet; it is only handed to the extractor together with m_LogID when
        /// the reply arrives.
        /// </summary>
        public GLEnum.BattleResultType m_BattleResult;

        public MessageBattleLogInfo()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2005;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, 
                { "LogID", m_LogID},
                { "MessageKeepFlag", m_MessageKeepFlag}
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MessageBattleLogInfoCBData resCallBack = new MessageBattleLogInfoCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 유저 메시지 전투결과 상세 조회
            DM.BattleLogDataExtractor.ExtractBattleLogInfoData(m_LogID, m_BattleResult, dataDict);

            // The callback fires whatever ResCode holds, so callers check ResCode themselves.
            m_CallBack(resCallBack);
        }
    }
}

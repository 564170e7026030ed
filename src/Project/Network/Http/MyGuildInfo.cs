/*
 * Loads the user's own guild information with protocol 2201, sending only the header ID. The reply
 * goes to GuildData.ExtractMyGuildInfo, with DM.Inst.GuildData itself passed as the second
 * argument. The callback reports only ResCode.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/MyGuildInfo")]    
    public class MyGuildInfo : ProtocolBase
    {
        public MyGuildInfo()
        {
            
        }
        
        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 2201;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID } };
        }
        
        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            MyGuildInfoCBData resCallBack = new MyGuildInfoCBData();            
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // 유저 고용단 정보 조회
            DM.Inst.GuildData.ExtractMyGuildInfo(dataDict, DM.Inst.GuildData);

            // Fires regardless of ResCode, after the guild data has been extracted.
            m_CallBack(resCallBack);
        }
    }
}

/*
 * Fetches the server's current time. The request carries only the protocol ID, and the reply's
 * ServerTime string is parsed by the time manager into CurrServerTime for the callback. No local
 * state is changed here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ServerTime")]
    public class ServerTime : ProtocolBase {

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SERVER_TIME;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID}               
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ServerTimeCBData out_CBData = new ServerTimeCBData();
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            string t_ServerTimeStr = Project.JsonUtil.GetStringValue(dataDict, "ServerTime");
            // The string is parsed regardless of ResCode, so both values reach the callback
            // together.
            out_CBData.CurrServerTime = GL.Inst.TimeMgr.ParseExact(t_ServerTimeStr);

            m_CallBack(out_CBData);            
        }

    }

}

/*
 * Asks for the notification state of one completion type with protocol 1206; m_NotifyType is sent
 * as an int. GL.Inst.NotifyMgr is updated from the reply. The same m_NotifyType is used again on
 * the response side, so it must not change between sending and processing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/NotifyInfo")]    
    public class NotifyInfo : ProtocolBase
    {
        public GLEnum.CompleteType m_NotifyType;

        public NotifyInfo()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1206;
            return new Dictionary<string, object>() { 
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "NotifyType", (int)m_NotifyType } 
            };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            NotifyInfoCBData resCallBack = new NotifyInfoCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            int npNotifyVal = JsonUtil.GetIntValue(dataDict, "NotifyVariable");
            // Only -1 in NotifyVariable selects clearing the stored data for this type. Any other
            // value, 0 included, sets an action time from that value, the territory name and the
            // end-time string.
            if (-1 != npNotifyVal)
            {
                GL.Inst.NotifyMgr.SetActionTime(
                    m_NotifyType,
                    npNotifyVal,
                    JsonUtil.GetStringValue(dataDict, "NotifyTerritoryName"),
                    JsonUtil.GetStringValue(dataDict, "NotifyEndTime"));
            }
            else
            {
                GL.Inst.NotifyMgr.EmptyNotifyData(m_NotifyType);
            }
            m_CallBack(resCallBack);
        }
    }
}

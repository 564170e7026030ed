/*
 * Fetches chat settings with a request that carries only the protocol ID. The server's
 * availability flag, update and send intervals and list and message limits are copied into
 * ChattingMgr, and SettingComplete is called only after every value is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ChatConfigData")]
    public class ChatConfigData : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 2550;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            ChatConfigDataCBData returnData = new ChatConfigDataCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            // Availability is true only when ChatServerState equals 1, so 0, 2 or any other value
            // marks the server unavailable.
            GL.Inst.ChattingMgr.IsChatServerAvailable = JsonUtil.GetIntValue(dataDict, "ChatServerState") == 1;
            GL.Inst.ChattingMgr.PrevUpdateInterval = JsonUtil.GetFloatValue(dataDict, "PrevUpdateInterval");
            GL.Inst.ChattingMgr.ChatUpdateInterval = JsonUtil.GetFloatValue(dataDict, "ChatUpdateInterval");
            GL.Inst.ChattingMgr.ChatSendMessageInterval = JsonUtil.GetFloatValue(dataDict, "SendMessageInterval");
            GL.Inst.ChattingMgr.MaxListItemCount = JsonUtil.GetIntValue(dataDict, "MaxListItemCount");
            GL.Inst.ChattingMgr.MaxMessageCharCount = JsonUtil.GetIntValue(dataDict, "MaxMessageCharCount");
            // This is called after all six settings are written, so anything it triggers sees the
            // new configuration rather than a mix of old and new values.
            GL.Inst.ChattingMgr.SettingComplete();
            m_CallBack(returnData);
        }
    }
}

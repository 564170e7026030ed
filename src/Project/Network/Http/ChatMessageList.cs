/*
 * Polls several chat channels in one request, sending each channel with the last message ID the
 * client holds. The whole reply then goes to ChattingMgr.ExtractMessageData for extraction before
 * the callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ChatMessageList")]
    public class ChatMessageList : ChatProtocolBase {
        public List<ChattingData.ReqData> m_ReqChannelList;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 12500;

            Dictionary<string, object> requestBodyDict = new Dictionary<string, object>();

            // Each request entry becomes its own dictionary with ChattingChannel and
            // LastMessageID. Two channels give a list of two objects under "ChattingReqList", and
            // an empty request list is sent as an empty list.
            List<object> reqMessageList = new List<object>();
            Dictionary<string, object> tmpDict;
            foreach (var reqData in m_ReqChannelList) {
                tmpDict = new Dictionary<string, object>();
                tmpDict.Add("ChattingChannel", reqData.MessageChannel);
                tmpDict.Add("LastMessageID", reqData.LastMessageID);
                reqMessageList.Add(tmpDict);
            }

            requestBodyDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
            requestBodyDict.Add("ChattingReqList", reqMessageList);
            return requestBodyDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            ChatMessageListCBData returnData = new ChatMessageListCBData {
                ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING)
            };

            // Extraction runs without checking ResCode, so ChattingMgr receives every reply.
            GL.Inst.ChattingMgr.ExtractMessageData(dataDict);

            m_CallBack(returnData);
        }
    }
}

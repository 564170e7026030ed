/*
 * Queries the capture chance for one hired hero within an action and returns the probability and
 * period to the caller without storing them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/DispatchedHeroCaptureInfo")]
    public class DispatchedHeroCaptureInfo : ProtocolBase {
        public long m_ActionID;
        public long m_HiredID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1481;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "ActionID", m_ActionID },
                { "HiredID", m_HiredID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            DispatchedHeroCaptureInfoCBData returnData = new DispatchedHeroCaptureInfoCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.InfoResCode = JsonUtil.GetIntValue(dataDict, "InfoResCode");

            // The probability and period are read only on a zero InfoResCode; otherwise they keep
            // whatever the CBData starts with, so callers should check the code before using them.
            if (returnData.InfoResCode == 0) {
                returnData.CaptureProbability = JsonUtil.GetFloatValue(dataDict, "CaptureProbability");
                returnData.CapturePeriod = JsonUtil.GetLongValue(dataDict, "CapturePeriod");
            }

            m_CallBack(returnData);
        }
    }
}

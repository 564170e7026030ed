/*
 * Attempts to capture dispatched heroes for one action by sending the action ID and the hired IDs.
 * It refreshes the dispatch hero list and the kingdom action data from every reply, not only on
 * success, before passing CaptureResCode to the caller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/DispatchedHeroCapture")]
    public class DispatchedHeroCapture : ActionProtocolBase {
        public long m_ActionID;
        public List<long> m_HiredIDList;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1480;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "ActionID", m_ActionID },
                { "HiredIDList", m_HiredIDList }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            DispatchedHeroCaptureCBData returnData = new DispatchedHeroCaptureCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.CaptureResCode = JsonUtil.GetIntValue(dataDict, "CaptureResCode");

            // Both extractions run whatever CaptureResCode is, so the local lists follow the
            // server even when the capture fails.
            DM.TerritoryDataExtractor.ExtractDispatchHeroList(dataDict);
            DM.Inst.UserInfoData.ExtractKingdomActionData(dataDict);

            m_CallBack(returnData);
        }
    }
}

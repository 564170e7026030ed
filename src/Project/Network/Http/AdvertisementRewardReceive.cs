/*
 * Sends only protocol id 1981. The reply updates the diamond count, the territory resources and
 * the next ad time, and then the callback gets the result codes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Receives the reward of a watched video ad.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/AdvertisementRewardReceive")]
    public class AdvertisementRewardReceive : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1981;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            AdvertisementRewardReceiveCBData cbData = new AdvertisementRewardReceiveCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ReceiveResCode = JsonUtil.GetIntValue(dataDict, "ReceiveResCode");

            // All three stores are updated before m_CallBack, so the callback reads the amounts
            // after the reward.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.Inst.UserInfoData.ExtractNextADTime(dataDict);

            m_CallBack(cbData);
        }
    }
}

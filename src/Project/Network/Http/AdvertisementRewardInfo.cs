/*
 * Sends only protocol id 1980. From the reply it stores the ad reward data and the next ad time in
 * the user info, then gives the callback the two result codes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Reward for watching a video ad, and when the next ad may be watched.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/AdvertisementRewardInfo")]
    public class AdvertisementRewardInfo : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1980;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            AdvertisementRewardInfoCBData cbData = new AdvertisementRewardInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.RewardResCode = JsonUtil.GetIntValue(dataDict, "RewardResCode");

            // The user info is updated before m_CallBack runs, so the callback already sees the
            // new reward data and next ad time.
            DM.Inst.UserInfoData.ExtractADRewardData(dataDict);
            DM.Inst.UserInfoData.ExtractNextADTime(dataDict);

            m_CallBack(cbData);
        }
    }
}

/*
 * Donates a list of resources to the guild. Building the request scans the list, remembers the
 * diamond amount in m_DonateDiaCount, and serializes each entry as a type/count pair under
 * "ResourceList". Every reply updates personal contribution, territory resources, diamonds,
 * special resources and the daily donation count. Guild resources are re-read unless the daily
 * limit was hit. Only a success adds the remembered diamond amount to the user's total and fires
 * the guild update, so MakeSendingPacket must run before ProcessResponse for that total to be
 * right.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildResourceDonation")]
    public class GuildResourceDonation : ProtocolBase
    {
        /// <summary>
        /// Resources to donate. This must be set before sending, because the loop below iterates it
        /// directly.
        /// </summary>
        public List<GuildData.GuildResourceData> m_GuildResourceList = null;

        /// <summary>
        /// Diamond amount taken from the outgoing list and carried over to the reply handler.
        /// </summary>
        private int m_DonateDiaCount = 0;

        public GuildResourceDonation() : base()
		{
			
		}

		/// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_RESOURCE_DONATION_REQ;

            Dictionary<string, object> pocketDict   = new Dictionary<string, object>();
            List<object> resourceList               = new List<object>();

            Dictionary<string, object> resourceDict = null;

            foreach(GuildData.GuildResourceData resData in m_GuildResourceList)
            {
                if(resData.GuildResourceType == GLEnum.GuildResourceType.Diamond)
                {
                    // If the list holds several Diamond entries, only the last one's count is
                    // kept. ResourceCount is cast to int here.
                    m_DonateDiaCount = (int)resData.ResourceCount;
                }

                // A fresh dictionary is made for each entry, so every element of ResourceList is a
                // separate object.
                resourceDict = new Dictionary<string, object>();
                resourceDict.Add("ResourceType", (int)resData.GuildResourceType);
                resourceDict.Add("ResourceCount", resData.ResourceCount);

                resourceList.Add(resourceDict);
            }

            pocketDict.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
            pocketDict.Add("ResourceList", resourceList);

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildResourceDonationCBData cbData  = new GuildResourceDonationCBData();

            cbData.ResCode                      = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.DonationResCode              = JsonUtil.GetIntValue(dataDict, "DonationResCode");

            UserInfoData userInfo           = DM.Inst.UserInfoData;
            GuildData guildData             = DM.Inst.GuildData;

            // 개인 공헌도
            double beforeContribution                       = guildData.MyGuild.Contribution;
            double beforeUsableContribution                 = guildData.MyGuild.UsableContribution;

            guildData.MyGuild.Contribution                  = JsonUtil.GetDoubleValue(dataDict, "Contribution");
            // Usable contribution grows by the same amount as total contribution. For example, if
            // Contribution goes from 100 to 130 and usable contribution was 40, usable becomes 40
            // + (130 − 100) = 70.
            guildData.MyGuild.UsableContribution            = beforeUsableContribution + (guildData.MyGuild.Contribution - beforeContribution);

            // These extractions run on every reply, whatever DonationResCode says.
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            userInfo.ExtractDiaCount(dataDict);
            userInfo.ExtractSpecialRes(dataDict);
            guildData.MyGuild.ExtraDailyDonationCount(dataDict);

            // Only LIMIT_DAY_COUNT skips the guild resource re-read. Every other code, including
            // other failures, still parses it.
            if (cbData.DonationResCode != (int)GL.ErrorCode.LIMIT_DAY_COUNT)
            {
                guildData.MyGuild.ExtractGuildResource(dataDict);
            }

            if(cbData.DonationResCode == (int)GL.ErrorCode.SUCCESS)
            {
                // Uses the amount remembered while building the request; for example, a donation
                // with 50 diamonds adds 50 to TotalDiaDonationCount.
                userInfo.TotalDiaDonationCount          += m_DonateDiaCount;
                guildData.MyGuildDataUpdate();
            }

            m_CallBack.Invoke(cbData);
        }
    }
}

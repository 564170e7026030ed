/*
 * Looks up a chat user by nickname. When InfoResCode is zero, it builds a ChattingUserData from
 * the reply and attaches it to the callback data; on any other code chattingUserData is never
 * assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ChatUserInfo")]
    public class ChatUserInfo : ProtocolBase {
        public string m_NickName;
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 2520;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "NickName", m_NickName }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            ChatUserInfoCBData returnData = new ChatUserInfoCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.InfoResCode = JsonUtil.GetIntValue(dataDict, "InfoResCode");

            // The callback still runs on a nonzero InfoResCode, so callers must check the code
            // before reading chattingUserData.
            if (returnData.InfoResCode == 0) {
                ChattingUserData userData = new ChattingUserData();
                userData.UserID = JsonUtil.GetLongValue(dataDict, "UserID");
                // The nickname comes from the request, not the reply, so it matches exactly what
                // the caller asked for.
                userData.UserNickName = m_NickName;
                userData.ReputationValue = JsonUtil.GetIntValue(dataDict, "ReputationValue");
                userData.ReputationNameFmID = JsonUtil.GetLongValue(dataDict, "ReputationNameFmID");
                userData.GuildID = JsonUtil.GetLongValue(dataDict, "GuildID");
                userData.GuildMarkID = JsonUtil.GetIntValue(dataDict, "GuildMarkID");
                userData.FamilyState = JsonUtil.GetIntValue(dataDict, "FamilyState");
                // The server sends flags as integers and any value above zero counts as true, so 1
                // or 2 both set BlockFlag while 0 or a negative value clears it.
                userData.BlockFlag = JsonUtil.GetIntValue(dataDict, "BlockFlag") > 0;
                userData.KingdomType = (GLEnum.KingdomType)JsonUtil.GetIntValue(dataDict, "KingdomType");
                userData.InviteGuildFlag = JsonUtil.GetIntValue(dataDict, "InviteGuildFlag") > 0;
                // Guild master data is built by GuildData from the same reply dictionary, with the
                // shared GuildData instance passed in as the second argument.
                userData.GuildMasterBaseData = DM.Inst.GuildData.ExtractChattingUserGuildData(dataDict, DM.Inst.GuildData);
                userData.IsBankruptcy = JsonUtil.GetIntValue(dataDict, "GuildBankruptcyState") > 0;

                returnData.chattingUserData = userData;
            }

            m_CallBack(returnData);
        }
    }
}

/*
 * Blocks a user from the guild by nickname and echoes that nickname back in the callback data.
 * When a guild is cached, it also updates that guild's dia count and block list.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildBlockUser")]
	public class GuildBlockUser : ProtocolBase
	{
		public string m_NickName;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2234;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "NickName", m_NickName },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildBlockUserCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BlockResCode = JsonUtil.GetIntValue(dataDict, "BlockResCode");
			cbData.BlockNickName = m_NickName;

			GuildData.MyGuildData guildData = DM.Inst.GuildData.MyGuild;
			if(guildData != null) {
				guildData.ExtraGuildDiaCount(dataDict);
				if(cbData.BlockResCode == 0){
					// The reply supplies the numeric user ID for the nickname, so the block list
					// is keyed by ID even though the request named a nickname.
					long blockUserID = JsonUtil.GetLongValue(dataDict,"BlockUserID");
					guildData.AddGuildBlockUserID(blockUserID);
				}
			}
			m_CallBack(cbData);
		}
	}
}

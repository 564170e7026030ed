/*
 * Fetches the guild block list and returns the parsed list inside the callback data, so the caller
 * receives it directly from the callback.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildBlockUserList")]
	public class GuildBlockUserList : ProtocolBase
	{
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2209;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildBlockUserListCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

			// ExtractGuildBlockUserListData runs whatever ResCode is, so its result is stored even
			// for error replies.
			cbData.BlockUserList = DM.Inst.GuildData.ExtractGuildBlockUserListData(dataDict);

			m_CallBack(cbData);
		}
	}
}

/*
 * Cancels the player's pending guild join request. On CancelResCode 0 it clears the join flag and
 * the cached guild info before calling back.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildCancelJoin")]
	public class GuildCancelJoin : ProtocolBase
	{
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2212;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildCancelJoinCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.CancelResCode = JsonUtil.GetIntValue(dataDict, "CancelResCode");
			if(cbData.CancelResCode == 0){
				// The flag is cleared before ClearMyGuildInfo, and both changes happen before
				// m_CallBack, so the caller already sees the cleared state.
				DM.Inst.GuildData.IsJoinReq = false;
				DM.Inst.GuildData.ClearMyGuildInfo();
			}
			m_CallBack(cbData);
		}
	}
}

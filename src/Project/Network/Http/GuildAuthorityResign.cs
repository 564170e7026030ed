/*
 * Resigns the player's own guild authority. On ResignResCode 0 it zeroes the cached authority ID,
 * then fires both the general guild update and the authority update.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildAuthorityResign")]
	public class GuildAuthorityResign : ProtocolBase
	{
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2222;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildAuthorityResignCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.ResignResCode = JsonUtil.GetIntValue(dataDict, "ResignResCode");
			if(cbData.ResignResCode == 0){
				DM.Inst.GuildData.MyGuild.AuthorityID = 0;
				// The ID is set to 0 before either update runs, so listeners of both updates see
				// the resigned state.
				DM.Inst.GuildData.MyGuildDataUpdate();
				DM.Inst.GuildData.MyGuildAuthorityUpdate ();
			}
			m_CallBack(cbData);
		}
	}
}

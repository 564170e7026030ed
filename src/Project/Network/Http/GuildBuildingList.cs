/*
 * Requests the guild building list with only the protocol ID. When a guild is cached, that guild
 * parses the building data, and the callback receives a GuildInfoCBData.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildBuildingList")]
	public class GuildBuildingList : ProtocolBase
	{
		public long m_GuildID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2208;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildInfoCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			// With no cached guild the reply's building data is dropped, but the callback still
			// runs.
			if(DM.Inst.GuildData.MyGuild != null){
				DM.Inst.GuildData.MyGuild.ExtractGuildBuildingData(dataDict);
			}
			m_CallBack(cbData);
		}
	}
}

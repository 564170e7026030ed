/*
 * Requests alliance information for the guilds given by m_SGuildID and m_DGuildID. The guild data
 * parses the reply before the callback returns the result code.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildAllianceInfo")]
	public class GuildAllianceInfo : ProtocolBase
	{
		public long m_SGuildID;
		public long m_DGuildID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2262;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "SGuildID", m_SGuildID },
				{ "DGuildID", m_DGuildID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildAllianceInfoCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			// Parsing happens without checking ResCode, so the guild data sees every reply.
			DM.Inst.GuildData.ExtractAllianceInfoData(dataDict);
			m_CallBack(cbData);
		}
	}
}

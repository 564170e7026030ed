/*
 * Buys a guild mark by ID and refreshes the dia count from every reply. On BuyResCode 0 it records
 * the mark in the cached guild and signals a guild update.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildBuyMark")]
	public class GuildBuyMark : ProtocolBase
	{
		public int m_MarkID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2223;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "MarkID", m_MarkID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildBuyMarkCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BuyResCode = JsonUtil.GetIntValue(dataDict, "BuyResCode");
			DM.Inst.GuildData.MyGuild.ExtraGuildDiaCount(dataDict);
			if(cbData.BuyResCode == 0){
				// The mark recorded locally is the ID that was sent, not one read from the reply.
				DM.Inst.GuildData.MyGuild.BuyGuildMark(m_MarkID);
				DM.Inst.GuildData.MyGuildDataUpdate();
			}
			m_CallBack(cbData);
		}
	}
}

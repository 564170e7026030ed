/*
 * Requests guild bankruptcy and updates the cached guild from the reply before calling back.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildBankruptcy")]
	public class GuildBankruptcy : ProtocolBase
	{
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2250;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildBankruptcyCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.BankruptcyResCode = JsonUtil.GetIntValue(dataDict, "BankruptcyResCode");
			// The dia count is read for every result except 1, and the bankrupt flag is set only
			// for 0. A result of 2, for example, refreshes dia but leaves IsBankruptcy unchanged.
			if(cbData.BankruptcyResCode != 1) {
				DM.Inst.GuildData.MyGuild.ExtraGuildDiaCount(dataDict);
			}
			if(cbData.BankruptcyResCode == 0){
				DM.Inst.GuildData.MyGuild.IsBankruptcy = true;
				DM.Inst.GuildData.MyGuildDataUpdate();
			}
			m_CallBack(cbData);
		}
	}
}

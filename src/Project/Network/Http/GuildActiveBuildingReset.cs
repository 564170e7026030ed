/*
 * Resets the guild's active buildings, then refreshes local guild, resource and temple hero data
 * from the reply before calling back.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildActiveBuildingReset")]
	public class GuildActiveBuildingReset : ProtocolBase
	{
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2273;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildActiveBuildingResetCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.ResetResCode = JsonUtil.GetIntValue(dataDict, "ResetResCode");

			GuildData guildData = DM.Inst.GuildData;
			GuildData.MyGuildData guild = guildData.MyGuild;
			// Without a cached guild, the contribution and active-building updates are skipped,
			// but the resource and temple hero extraction below still runs.
			if(guild != null) {
				if(cbData.ResetResCode == 0) {
					guild.ClearGuildBuildingActive();
				}
				// Usable contribution is overwritten even when ResetResCode is nonzero, so the
				// reply's value is taken either way.
				guild.UsableContribution = JsonUtil.GetDoubleValue(dataDict, "UsableContribution");
				guildData.MyGuildDataUpdate();
			}

			//リソース取得は入る
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

			//神殿の戦士リストはリセットの中にも含まれる
			DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

			m_CallBack(cbData);
		}
	}
}

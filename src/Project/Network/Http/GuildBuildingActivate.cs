/*
 * Activates one guild building type. On success with a cached guild, it updates usable
 * contribution and active building data, then signals a guild update. Resource and temple hero
 * data are extracted from every reply afterwards.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildBuildingActivate")]
	public class GuildBuildingActivate : ProtocolBase
	{
		public int m_BuildingType;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2272;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "BuildingType", m_BuildingType },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildBuildingActivateCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.ActivateResCode = JsonUtil.GetIntValue(dataDict, "ActivateResCode");
			// Contribution is updated only when ActivateResCode is 0, whereas the reset reply
			// takes it on any code. A failed activation leaves the cached contribution untouched.
			if(cbData.ActivateResCode == 0){
				GuildData guildData = DM.Inst.GuildData;
				GuildData.MyGuildData guild = guildData.MyGuild;
				if(guild != null) {
					guild.UsableContribution = JsonUtil.GetDoubleValue(dataDict, "UsableContribution");
					guild.ExtractGuildBuildingActiveData(dataDict);
					guildData.MyGuildDataUpdate();
				}
			}

			//リソース取得は入る
			DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

			//神殿の戦士リストは活性化の中にも含まれる
			DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

			m_CallBack(cbData);
		}
	}
}

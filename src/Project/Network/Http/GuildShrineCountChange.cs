/*
 * Changes the count of a guild building type. With a loaded guild, every reply re-reads guild
 * resources and fires the guild update. On success, the cached level data for m_BuildingType
 * receives the requested count directly. Territory resources and temple heroes are re-read from
 * every reply.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildShrineCountChange")]
    public class GuildShrineCountChange : ProtocolBase
    {
        /// <summary>
        /// Building type and new count. Both are sent and then reused when the reply arrives.
        /// </summary>
        public int m_BuildingType       = 0;
        public int m_BuildingCount      = 0;

        public GuildShrineCountChange() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_SHRINE_COUNT_CHANGE_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },                

                { "BuildingType", m_BuildingType },
                { "BuildingCount", m_BuildingCount },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildShrineCountChangeCBData cbData     = new GuildShrineCountChangeCBData();

            cbData.ResCode                          = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ChangeResCode                    = JsonUtil.GetIntValue(dataDict, "ChangeResCode");

            GuildData guildData                     = DM.Inst.GuildData;
            GuildData.MyGuildData myGuildData       = guildData.MyGuild;

            if(myGuildData != null)
            {
                // Runs before the success check, so resources are refreshed even when the change
                // failed.
                myGuildData.ExtractGuildResource(dataDict);

                if(cbData.ChangeResCode == (int)GL.ErrorCode.SUCCESS)
                {
                    GuildData.BuildingLevelData buildingLevelData = myGuildData.GetGuildBuildLevelData(m_BuildingType);

                    if(buildingLevelData != null)
                    {
                        // The count comes from the request. For example, a request for 3 sets
                        // BuildingCount to 3. If no level data exists for the type, nothing
                        // changes.
                        buildingLevelData.BuildingCount = m_BuildingCount;
                    }
                }

                // Fires on failure too, as long as the guild is loaded.
                guildData.MyGuildDataUpdate();
            }

            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

            m_CallBack.Invoke(cbData);
        }
    }
}

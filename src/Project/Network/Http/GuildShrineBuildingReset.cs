/*
 * Resets the guild shrine building in one of two modes chosen by m_ResetType. On success with a
 * loaded guild, type 0 removes the shrine's usage data, its level data and the shrine statue, type
 * 1 removes only the usage data, and other values remove nothing. The building-update delegate on
 * GuildData fires on any success. Territory resources and the temple hero list are re-read from
 * every reply.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildShrineBuildingReset")]
    public class GuildShrineBuildingReset : ProtocolBase
    {
        /// <summary>
        /// Per the branches below, 0 means full removal and 1 means usage data only. The value is
        /// sent as "ResetType".
        /// </summary>
        public int m_ResetType = 0;

        public GuildShrineBuildingReset() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_SHRINE_BUILDING_RESET_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },                

                { "ResetType", m_ResetType },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildShrineBuildingResetCBData cbData   = new GuildShrineBuildingResetCBData();

            cbData.ResCode                          = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ResetResCode                     = JsonUtil.GetIntValue(dataDict, "ResetResCode");            

            if(cbData.ResetResCode == (int)GL.ErrorCode.SUCCESS)
            {
                GuildData guildData                 = DM.Inst.GuildData;
                GuildData.MyGuildData myGuildData   = guildData.MyGuild;

                if(myGuildData != null)
                {
                    // The shrine's building data supplies the BuildingType key used by the
                    // removals below.
                    GuildData.BuildingLevelData buildingLevelData = myGuildData.GetGuildShrineData();

                    if(m_ResetType == 0)
                    {
                        // Usage data is removed first, then level data, then the statue.
                        myGuildData.RemoveGuildBuildingUsingtData(buildingLevelData.BuildingType);
                        myGuildData.RemoveGuildBuildLevelData(buildingLevelData.BuildingType);
                        myGuildData.RemoveGuildShrineStatue();         
                    }
                    else if(m_ResetType == 1)
                    {
                        myGuildData.RemoveGuildBuildingUsingtData(buildingLevelData.BuildingType);
                    }
                }

                // Outside the MyGuild null check, so on success the delegate fires even when no
                // guild is loaded, provided it is assigned.
                if(guildData.MyGuildBuildingUpdateCallBack != null)
                {
                    guildData.MyGuildBuildingUpdateCallBack();
                }
            }

            // Runs outside the success check, so territory data is refreshed from failed replies
            // too.
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

            m_CallBack.Invoke(cbData);
        }
    }
}

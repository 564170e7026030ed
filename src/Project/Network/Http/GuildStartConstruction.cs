/*
 * Starts construction of a guild building type with a requested count. On success with a loaded
 * guild, it builds new level and construction records from the reply and stores them in MyGuild.
 * Whenever the guild is loaded, it also re-reads the daily donation maximum, the member maximum
 * and guild resources, then fires the guild update. Territory data is not touched here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildStartConstruction")]
    public class GuildStartConstruction : ProtocolBase
    {
        /// <summary>
        /// Building type and count, both sent. The count is also fed into the level record built on
        /// success.
        /// </summary>
        public int m_BuildingType       = 0;
        public int m_BuildingCount      = 0;

        public GuildStartConstruction() : base()
		{
			
		}

		/// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_CONSTRUCTION_REQ;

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
            GuildStartConstructionCBData cbData     = new GuildStartConstructionCBData();

            cbData.ResCode                          = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ConstResCode                     = JsonUtil.GetIntValue(dataDict, "ConstResCode");

            GuildData guildData                     = DM.Inst.GuildData;

            GuildData.MyGuildData myGuildData       = guildData.MyGuild;

            if(myGuildData != null)
            {
                if(cbData.ConstResCode == (int)GL.ErrorCode.SUCCESS)
                {
                    // The level record combines reply data with the requested m_BuildingCount, so
                    // the stored count is the one that was asked for.
                    GuildData.BuildingLevelData buildingLevelData   = new GuildData.BuildingLevelData(dataDict, m_BuildingCount);
                    myGuildData.SetGuildBuildLevelData(buildingLevelData);                    

                    // The construction record is parsed from the same reply and stored separately
                    // from the level record.
                    GuildData.BuildingConstructData constructData   = new GuildData.BuildingConstructData(dataDict);
                    myGuildData.SetGuildBuildingConstructData(constructData);                    
                }

                // Runs for every reply with a loaded guild, success or not.
                myGuildData.ExtraDailyDonationMaxCount(dataDict);
                myGuildData.ExtraGuildMemberMaxCount(dataDict);
                myGuildData.ExtractGuildResource(dataDict);
                guildData.MyGuildDataUpdate();
            }            
            
            m_CallBack.Invoke(cbData);
        }
    }
}

/*
 * Sends a using period for a guild building type. With a loaded guild, building-usage data and
 * guild resources are re-read from every reply. A success also switches the shrine statue to
 * m_BuildingType, and the guild update fires afterwards. Territory resources and temple heroes are
 * re-read regardless.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildShrinePeriodSet")]
    public class GuildShrinePeriodSet : ProtocolBase
    {
        /// <summary>
        /// Building type, sent as "BuildingType" and reused on success to pick the statue.
        /// </summary>
        public int m_BuildingType       = 0;
        /// <summary>
        /// Sent as "UsingPeriod". The reply handler does not use it.
        /// </summary>
        public int m_UsingPeriod        = 0;

        public GuildShrinePeriodSet() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_SHRINE_PERIOD_SET_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },                

                { "BuildingType", m_BuildingType },
                { "UsingPeriod", m_UsingPeriod },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildShrinePeriodSetCBData cbData       = new GuildShrinePeriodSetCBData();

            cbData.ResCode                          = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ChangeResCode                    = JsonUtil.GetIntValue(dataDict, "ChangeResCode");

            GuildData guildData                     = DM.Inst.GuildData;
            GuildData.MyGuildData myGuildData       = guildData.MyGuild;

            if(myGuildData != null)
            {
                // Usage data is read first, then resources, both before the success check.
                myGuildData.ExtractGuildBuildingUsingData(dataDict);
                myGuildData.ExtractGuildResource(dataDict);

                if(cbData.ChangeResCode == (int)GL.ErrorCode.SUCCESS)
                {                    
                    // The statue switch is keyed by the requested type, not by a value from the
                    // reply.
                    myGuildData.ChangeGuildShrineStatue(m_BuildingType);
                }

                guildData.MyGuildDataUpdate();
            }

            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
            DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

            m_CallBack.Invoke(cbData);
        }
    }
}

/*
 * Requests immediate completion of a guild building. When a cached own guild exists,
 * ExtraGuildDiaCount reads the response on any outcome. A zero ConstResCode builds level and
 * construction records from the response and applies them. MyGuildDataUpdate then runs whatever
 * the code was, and the callback runs last.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildImmediateConst")]
    public class GuildImmediateConst : global::Project.Network.Http.ProtocolBase
    {
        	/// <summary>
        	/// Sent as BuildingType. The building records stored locally come from the response,
        	/// not from this field.
        	/// </summary>
        	public int m_BuildingType;
        
        public GuildImmediateConst()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2271;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},
                
	{"BuildingType",this.m_BuildingType},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildImmediateConstCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);
            cb_data.ConstResCode = dataDict.GetIntValue("ConstResCode");

            var guildDataMgr = DM.Inst.GuildData;
            var guildData = guildDataMgr.MyGuild;

            // With no own guild cached, nothing is updated, but the callback still runs.
            if (guildData != null)
            {
                guildData.ExtraGuildDiaCount(dataDict);
                if (cb_data.ConstResCode == 0)
                {
                    GuildData.BuildingLevelData buildingLevelData = new GuildData.BuildingLevelData(dataDict, 1);
                    guildData.SetGuildBuildLevelData(buildingLevelData);

                    GuildData.BuildingConstructData buildingConstructData = new GuildData.BuildingConstructData(dataDict);
                    guildData.SetGuildBuildingConstructData(buildingConstructData);
                    // The construction record is stored on the guild before
                    // DoMyGuildBuildingComplete receives the same object.
                    guildDataMgr.DoMyGuildBuildingComplete(buildingConstructData);
                }

                // 길드 데이터 갱신
                DM.Inst.GuildData.MyGuildDataUpdate();
            }

            this.m_CallBack.Invoke(cb_data);
        }
        
    }
}

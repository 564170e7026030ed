/*
 * Fetches one page of kingdoms for a world id. Without checking any result code, it rebuilds the
 * world data from the reply, makes that world current, updates the page state and extracts the
 * kingdom action data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/WorldKingdomList")]
    public class WorldKingdomList : ActionProtocolBase
    {
        public int m_WorldID;
        public int m_CountPerPage;
        public long m_PageIndex;

        public WorldKingdomList() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1500; //HttpHeaderDefine.WORLD_KINGDOM_LIST;

            Dictionary<string, object> dataDict = new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "WorldID", m_WorldID },
                { "CountPerPage", m_CountPerPage },
                { "PageIndex", m_PageIndex },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            WorldKingdomListCBData proxyData = new WorldKingdomListCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.Inst.UserInfoData.ClearWorldData(); //메모리 리소스 절약을 위해 데이터 전체를 재생성

            WorldData worldData = WorldDataSerializer.DoJsonDeserialize(dataDict);
            DM.Inst.UserInfoData.AddWorldData(worldData);
            // CurrWorldID comes from the deserialized world data, not from m_WorldID.
            DM.Inst.UserInfoData.CurrWorldID = worldData.WorldID;

            // The previous page index must be taken before CurrWorldPageIndex is overwritten on
            // the next line, or both would hold the new page.
            DM.Inst.UserInfoData.PrevWorldPageIndex = DM.Inst.UserInfoData.CurrWorldPageIndex;
            DM.Inst.UserInfoData.CurrWorldPageIndex = m_PageIndex;
            // This uses the same page count as WorldAddrKingdomList: the total divided by
            // m_CountPerPage, plus one.
            DM.Inst.UserInfoData.CurrWorldPageCount = worldData.TotalKingdomCount / m_CountPerPage + 1;

            DM.Inst.UserInfoData.ExtractKingdomActionData(dataDict);

            m_CallBack((CommonCBData)proxyData);
        }
    }
}

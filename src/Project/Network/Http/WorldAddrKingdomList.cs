/*
 * Fetches one page of kingdoms for a world address. When AddressResCode is 0, the world data is
 * rebuilt from the reply and made the current world, the page state is set from the request
 * fields, and the kingdom action data is extracted. Any other code leaves the world data untouched
 * and only reaches the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/WorldAddrKingdomList")]
    public class WorldAddrKingdomList : ActionProtocolBase
    {
        public int m_WorldAddress;
        public int m_CountPerPage;
        public long m_PageIndex;

        public WorldAddrKingdomList() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1501; //HttpHeaderDefine.WORLD_ADDR_KINGDOM_LIST;

            Dictionary<string, object> dataDict = new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "WorldAddress", m_WorldAddress },
                { "CountPerPage", m_CountPerPage },
                { "PageIndex", m_PageIndex },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            WorldAddrKingdomListCBData proxyData = new WorldAddrKingdomListCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            proxyData.AddrResCode = JsonUtil.GetIntValue(dataDict, "AddressResCode");
            if (proxyData.AddrResCode == 0)
            {
                DM.Inst.UserInfoData.ClearWorldData(); //메모리 리소스 절약을 위해 데이터 전체를 재생성
                
                WorldData worldData = WorldDataSerializer.DoJsonDeserialize(dataDict);
                DM.Inst.UserInfoData.AddWorldData(worldData);
                DM.Inst.UserInfoData.CurrWorldID = worldData.WorldID;

                // WorldKingdomList carries the old current page into PrevWorldPageIndex, but this
                // class sets it to -1.
                DM.Inst.UserInfoData.PrevWorldPageIndex = -1; //무조건 재생성
                DM.Inst.UserInfoData.CurrWorldPageIndex = m_PageIndex;
                // With whole-number division, 45 kingdoms at 10 per page give 45 / 10 + 1 = 5
                // pages, and 40 kingdoms give 40 / 10 + 1 = 5 as well. m_CountPerPage must not be
                // zero.
                DM.Inst.UserInfoData.CurrWorldPageCount = worldData.TotalKingdomCount / m_CountPerPage + 1;

                DM.Inst.UserInfoData.ExtractKingdomActionData(dataDict);
            }

            m_CallBack((CommonCBData)proxyData);
        }
    }
}

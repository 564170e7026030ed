/*
 * Requests the territory trade status list with a packet that holds only the protocol id, then
 * passes the whole reply to the territory extractor and reports the result code through the
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/TerrTradeStatusList")]
    public class TerrTradeStatusList : ProtocolBase
    {
        public TerrTradeStatusList() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            // The header id is assigned when the packet is built, and the same value is written
            // into the packet.
            m_HeaderID = 1298; //HttpHeaderDefine.TERR_TRADE_STATUS_LIST;

            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            TerrTradeStatusListCBData proxyData = new TerrTradeStatusListCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // This extraction runs whatever ResCode holds; the callback carries only the code, and
            // the status data goes to the extractor.
            DM.TerritoryDataExtractor.ExtractTradeStatusDataList(dataDict);

            m_CallBack((CommonCBData)proxyData);
        }
    }
}

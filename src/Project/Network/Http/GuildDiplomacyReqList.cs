/*
 * Fetches pending diplomacy requests, sending nothing beyond the protocol id. The response goes to
 * ExtractDiplomacyReqListData, and the callback, carrying only ResCode, runs afterwards, so the
 * extracted list is already held when it fires.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildDiplomacyReqList")]
    public class GuildDiplomacyReqList : global::Project.Network.Http.ProtocolBase
    {
        public GuildDiplomacyReqList()
        {
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            this.m_HeaderID = 2261;
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},
            };
            return ret_dict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            var cb_data = new GuildDiplomacyReqListCBData();
            cb_data.ResCode = dataDict.GetIntValue(RESCODE_KEYSTRING);

            // Extraction runs without checking ResCode.
            DM.Inst.GuildData.ExtractDiplomacyReqListData(dataDict);

            this.m_CallBack.Invoke(cb_data);
        }
    }
}

/*
 * Requests the current territory with protocol 1201, whose packet holds only the protocol id, and
 * writes the response into the user's data. The data goes into the current TerritoryData after
 * clearing it, or becomes a new TerritoryData when there is none. The callback gets only the
 * result code.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Full data of the current territory, read into the current TerritoryData.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryInfo")]
    public class TerritoryInfo : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1201;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryInfoCBData cbData = new TerritoryInfoCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            UserInfoData userInfoData = DM.Inst.UserInfoData;
            TerritoryData territoryData = userInfoData.CurrTerritoryData;

            // A reload replaces the territory's lists instead of adding to them.
            if (territoryData != null) {
                territoryData.ClearData();
                TerritoryDataSerializer.DoJsonDeserialize(territoryData, dataDict);
            } else
                userInfoData.AddTerritoryData(TerritoryDataSerializer.DoJsonDeserialize(dataDict));

            // Called after the data is stored, so the callback already sees the new territory.
            m_CallBack(cbData);
        }
    }
}
